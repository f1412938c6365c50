using System;

namespace CALBEREL.Atlas.Visualization.Config.User
{
    /// <summary>
    /// Parameter der Prüfung, ob sich Anmeldename oder Kennwort eines Benutzers geändert haben
    /// </summary>
    [Serializable]
    public class CFGUserCredentialsChanged : ATVisualParamObject
    {
        /// <summary>
        /// Die GUID des Benutzers oder "TSPSystemAccess"
        /// </summary>
        public string UserId { get; set; }

        public string Username { get; set; }

        /// <summary>
        /// Das Kennwort; der Platzhalter "***************", wenn es nicht geprüft werden soll
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Ergebnis: Anmeldename oder Kennwort weichen ab
        /// </summary>
        public bool Changed { get; set; }
    }
}
