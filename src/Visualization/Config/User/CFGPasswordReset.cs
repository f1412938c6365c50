using System;
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.Visualization.Config.User
{
    /// <summary>
    /// Parameters for resetting a user's password (entered by hand or generated)
    /// </summary>
    [Serializable]
    public class CFGPasswordReset : ATVisualParamObject
    {
        /// <summary>
        /// Both settings are fixed here; their setters are private.
        /// </summary>
        public CFGPasswordReset(bool a_passwordModeAutomaticAllowed, ATUserPasswordComplexity a_requiredPasswordComplexity)
        {
            PasswordModeAutomaticAllowed = a_passwordModeAutomaticAllowed;
            RequiredPasswordComplexity = a_requiredPasswordComplexity;
        }

        public string Password { get; set; }

        public string PasswordConfirm { get; set; }

        /// <summary>
        /// The password is generated and mailed to the user
        /// </summary>
        public bool PasswordModeAutomatic { get; set; }

        /// <summary>
        /// The password is entered (the counterpart of PasswordModeAutomatic)
        /// </summary>
        public bool PasswordModeManual
        {
            // Not stored: it mirrors PasswordModeAutomatic, so a new object starts in manual mode,
            // and setting either property changes both.
            get { return !PasswordModeAutomatic; }
            set { PasswordModeAutomatic = !value; }
        }

        /// <summary>
        /// Only someone with a valid e-mail address can get a generated password
        /// </summary>
        public bool PasswordModeAutomaticAllowed { get; private set; }

        /// <summary>
        /// The complexity a manually entered or generated password has to meet.
        /// </summary>
        public ATUserPasswordComplexity RequiredPasswordComplexity { get; private set; }

        /// <summary>
        /// Why the e-mail with the generated password was not sent
        /// </summary>
        public string SendMailFailedMessage { get; set; }

        /// <summary>
        /// The password is saved (otherwise only generated)
        /// </summary>
        public bool UpdateInDatabase { get; set; } = true;
    }
}
