using System;

namespace CALBEREL.Atlas.Visualization.Config.User
{
    /// <summary>
    /// Parameter der Prüfung vor dem Löschen von Benutzern: die Benutzer und der Hinweis dazu
    /// </summary>
    [Serializable]
    public class CFGUserCheck : ATVisualParamObject
    {
        /// <summary>
        /// Die GUIDs der Benutzer
        /// </summary>
        public string[] Ids { get; set; } = new string[0];

        /// <summary>
        /// Der Hinweis zum Löschen; leer, wenn nichts dagegen spricht
        /// </summary>
        public string Message { get; set; }
    }
}
