using System;

namespace CALBEREL.Atlas.Visualization.Config.Connector
{
    /// <summary>
    /// Connector parameters: login of the imported users (account name, password, Windows login)
    /// </summary>
    [Serializable]
    public class CFGConnectorParam_Account : ATVisualParamObject
    {
        #region ***   enums   ***

        /// <summary>
        /// What the login name is built from
        /// </summary>
        public enum LoginAccountNameTypes
        {
            /// <summary>
            /// The member names are stored as strings, both in a config slot and as a mapping
            /// Source. Renaming a member changes what is stored and what is read back.
            /// </summary>
            DirectoryViaXmppAddress = 0,
            WindowsPrincipalName = 1,
        }

        /// <summary>
        /// Which password new users get
        /// </summary>
        public enum LoginPasswordTypes
        {
            /// <summary>
            /// "Empty" and "AccountName" are stored as those words. TypeIn stores the password text
            /// itself. RandomPassword stores an empty string plus a separate flag.
            /// </summary>
            Empty = 0,
            AccountName = 1,
            TypeIn = 2,
            RandomPassword = 3,
        }

        #endregion

        #region ***   public attributes   ***

        /// <summary>
        /// Allow login to the server (account name is written)
        /// </summary>
        public bool AllowXServerLogin { get; set; }

        /// <summary>
        /// Stored as the SetIgnore flag of the AccountName mapping.
        /// </summary>
        public bool AllowXServerLoginForNewUsersOnly { get; set; }

        /// <summary>
        /// Users may be renamed (XMPP address is overwritten)
        /// </summary>
        public bool AllowRenameUser { get; set; }

        /// <summary>
        /// Allow Windows login (Windows account is written)
        /// </summary>
        public bool AllowWindowsLogin { get; set; }

        public bool AllowWindowsLoginForNewUsersOnly { get; set; }

        public LoginAccountNameTypes LoginAccountNameType { get; set; } = LoginAccountNameTypes.DirectoryViaXmppAddress;

        /// <summary>
        /// The password entered (only with LoginPasswordTypes.TypeIn)
        /// </summary>
        public string LoginPassword { get; set; } = string.Empty;

        public LoginPasswordTypes LoginPasswordType { get; set; } = LoginPasswordTypes.Empty;

        #endregion
    }
}
