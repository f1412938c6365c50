using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using CALBEREL.Atlas.MessageStore;

namespace CALBEREL.Atlas.Visualization.Config
{
    /// <summary>
    /// Settings of the e-mail gateway (built-in mail server, external SMTP server, test mail)
    /// </summary>
    [Serializable]
    public class CFGEMailGatewaySettings : ATVisualParamObject
    {
        #region construction

        /// <param name="a_externalMailServerTypes">The kinds of external mail server (key, display name)</param>
        /// <param name="a_smtpEncryptionModes">The SMTP encryption modes (mode, display name)</param>
        /// <param name="a_smtpEncryptionModeDefault">The suggested encryption mode</param>
        /// <param name="a_senderIdDefault">The sender address when none is set</param>
        public CFGEMailGatewaySettings(List<DictionaryEntry> a_externalMailServerTypes, List<DictionaryEntry> a_smtpEncryptionModes, MessageStoreCltDefines.SMTPEncryptionModes a_smtpEncryptionModeDefault, string a_senderIdDefault)
        {
            // Null selection lists become empty lists, so the form can always bind to them.
            ExternalMailServerTypes = a_externalMailServerTypes ?? new List<DictionaryEntry>();
            SMTPEncryptionModes = a_smtpEncryptionModes ?? new List<DictionaryEntry>();
            SMTPEncryptionModeDefault = a_smtpEncryptionModeDefault;
            // The sender default is stored as given and may be null.
            SenderIdDefault = a_senderIdDefault;
        }

        #endregion construction

        #region selection lists and defaults

        public List<DictionaryEntry> ExternalMailServerTypes { get; private set; }

        public List<DictionaryEntry> SMTPEncryptionModes { get; private set; }

        /// <summary>
        /// SMTPEncryptionMode is not set from this default. It keeps the enum's default value until
        /// it is assigned.
        /// </summary>
        public MessageStoreCltDefines.SMTPEncryptionModes SMTPEncryptionModeDefault { get; private set; }

        public string SenderIdDefault { get; private set; }

        #endregion selection lists and defaults

        #region integrated mail server

        /// <summary>
        /// The built-in mail server sends by itself (no external server)
        /// </summary>
        public bool UseIntegratedMailServer
        {
            // This flag is not stored on its own; it is the inverse of UseExternalMailServer.
            // Setting either one flips the other. Because UseExternalMailServer starts false, a
            // new object uses the integrated server.
            get { return !UseExternalMailServer; }
            set { UseExternalMailServer = !value; }
        }

        public string SenderId { get; set; }

        public string MeetingSenderEmail { get; set; }

        public string MeetingSenderDisplayName { get; set; }

        /// <summary>
        /// The extended settings (tables "ExtendedSettings" and "ExtendedSettingsInfo")
        /// </summary>
        public DataSet ExtendedSettings { get; set; }

        #endregion integrated mail server

        #region external mail server

        public bool UseExternalMailServer { get; set; }

        public string ExternalMailServerType { get; set; }

        public string ExternalMailServerAddress { get; set; }

        /// <summary>
        /// The external server's SMTP port, empty for the default port
        /// </summary>
        public string ExternalMailServerPort { get; set; }

        public bool UsesSMTPAuthentication { get; set; }

        public string SMTPUserName { get; set; }

        public string SMTPPassword { get; set; }

        public bool UsesSMTPEncryption { get; set; }

        public MessageStoreCltDefines.SMTPEncryptionModes SMTPEncryptionMode { get; set; }

        #endregion external mail server

        #region test e-mail

        /// <summary>
        /// On execute, send a test mail to TestEmail_EmailAddress
        /// </summary>
        public bool TestEmail_Send { get; set; }

        public string TestEmail_EmailAddress { get; set; }

        #endregion test e-mail
    }
}
