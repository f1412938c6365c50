using System;
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.Visualization.Config.User
{
    /// <summary>
    /// Parameter zum Zurücksetzen des Kennworts eines Benutzers (manuell oder automatisch erzeugt)
    /// </summary>
    [Serializable]
    public class CFGPasswordReset : ATVisualParamObject
    {
        public CFGPasswordReset(bool a_passwordModeAutomaticAllowed, ATUserPasswordComplexity a_requiredPasswordComplexity)
        {
            PasswordModeAutomaticAllowed = a_passwordModeAutomaticAllowed;
            RequiredPasswordComplexity = a_requiredPasswordComplexity;
        }

        public string Password { get; set; }

        public string PasswordConfirm { get; set; }

        /// <summary>
        /// Das Kennwort wird erzeugt und dem Benutzer gemailt
        /// </summary>
        public bool PasswordModeAutomatic { get; set; }

        /// <summary>
        /// Das Kennwort wird eingegeben (das Gegenstück zu PasswordModeAutomatic)
        /// </summary>
        public bool PasswordModeManual
        {
            get { return !PasswordModeAutomatic; }
            set { PasswordModeAutomatic = !value; }
        }

        /// <summary>
        /// Nur wer eine gültige E-Mail-Adresse hat, kann ein erzeugtes Kennwort bekommen
        /// </summary>
        public bool PasswordModeAutomaticAllowed { get; private set; }

        public ATUserPasswordComplexity RequiredPasswordComplexity { get; private set; }

        /// <summary>
        /// Warum die E-Mail mit dem erzeugten Kennwort nicht verschickt wurde
        /// </summary>
        public string SendMailFailedMessage { get; set; }

        /// <summary>
        /// Das Kennwort wird gespeichert (sonst nur erzeugt)
        /// </summary>
        public bool UpdateInDatabase { get; set; } = true;
    }
}
