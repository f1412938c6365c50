using System;

namespace CALBEREL.Atlas.Visualization.Config.User
{
    /// <summary>
    /// Parameter zum Lesen des Kennworts eines Benutzers
    /// </summary>
    [Serializable]
    public class CFGUserGetPassword : ATVisualParamObject
    {
        /// <summary>
        /// Der Benutzer: "ClientIdentity" (der angemeldete) oder "TSPSystemAccess"
        /// </summary>
        public string User { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// Der Hash des Kennworts (Base64)
        /// </summary>
        public string PasswordHash { get; set; }
    }
}
