using System;

namespace CALBEREL.Atlas.Visualization.Config.Connector
{
    /// <summary>
    /// Connector-Parameter: Anmeldung der importierten Benutzer (Kontoname, Kennwort, Windows-Anmeldung)
    /// </summary>
    [Serializable]
    public class CFGConnectorParam_Account : ATVisualParamObject
    {
        #region ***   enums   ***

        /// <summary>
        /// Woraus der Anmeldename gebildet wird
        /// </summary>
        public enum LoginAccountNameTypes
        {
            DirectoryViaXmppAddress = 0,
            WindowsPrincipalName = 1,
        }

        /// <summary>
        /// Welches Kennwort neue Benutzer erhalten
        /// </summary>
        public enum LoginPasswordTypes
        {
            Empty = 0,
            AccountName = 1,
            TypeIn = 2,
            RandomPassword = 3,
        }

        #endregion

        #region ***   public attributes   ***

        /// <summary>
        /// Anmeldung am Server erlauben (Kontoname wird geschrieben)
        /// </summary>
        public bool AllowXServerLogin { get; set; }

        public bool AllowXServerLoginForNewUsersOnly { get; set; }

        /// <summary>
        /// Benutzer dürfen umbenannt werden (XMPP-Adresse wird überschrieben)
        /// </summary>
        public bool AllowRenameUser { get; set; }

        /// <summary>
        /// Windows-Anmeldung erlauben (Windows-Konto wird geschrieben)
        /// </summary>
        public bool AllowWindowsLogin { get; set; }

        public bool AllowWindowsLoginForNewUsersOnly { get; set; }

        public LoginAccountNameTypes LoginAccountNameType { get; set; } = LoginAccountNameTypes.DirectoryViaXmppAddress;

        /// <summary>
        /// Das eingegebene Kennwort (nur bei LoginPasswordTypes.TypeIn)
        /// </summary>
        public string LoginPassword { get; set; } = string.Empty;

        public LoginPasswordTypes LoginPasswordType { get; set; } = LoginPasswordTypes.Empty;

        #endregion
    }
}
