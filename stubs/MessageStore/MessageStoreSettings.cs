// Stand-in for the Atlas server: the settings of the e-mail gateway (integrated mail server and
// external SMTP relay), as the message store settings manager keeps them.
using System;

namespace CALBEREL.Atlas.MessageStore
{
    [Serializable]
    public class MessageStoreSettings
    {
        #region external mail server (relay)

        public bool CheckExternalMailserver { get; set; }

        /// <summary>The kind of the external server: "Exchange", "Other" or "Internet".</summary>
        public string ExternalMailserverType { get; set; } = "Internet";

        public string ExternalMailserver { get; set; } = string.Empty;

        /// <summary>The SMTP port of the external server; 0 for the default port.</summary>
        public int ExternalMailserverPortSmtp { get; set; }

        public bool CheckExternalMailserverSMTPAuthenticate { get; set; }

        public MessageStoreCltDefines.SMTPEncryptionModes ExternalMailserverSMTPEncryptionMode { get; set; }

        public string ExternalMailserverSMTPUsername { get; set; } = string.Empty;

        public string ExternalMailserverSMTPPassword { get; set; } = string.Empty;

        #endregion

        #region integrated mail server

        /// <summary>The integrated mail server is in use (users get mailboxes in it).</summary>
        public bool CheckInternalMailserver { get; set; }

        public string InternalMailserverSenderEmail { get; set; } = string.Empty;

        public int InternalMailserverPortSmtp { get; set; } = 25;

        public int InternalMailserverPortImap { get; set; } = 143;

        public int InternalMailserverMaxMessageSizeKB { get; set; } = 10240;

        public bool InternalMailserverLogSmtpSessions { get; set; }

        #endregion

        #region meeting invitations

        public string MeetingSenderEmail { get; set; } = string.Empty;

        public string MeetingSenderDisplayName { get; set; } = string.Empty;

        #endregion

        public MessageStoreSettings Clone()
        {
            return (MessageStoreSettings)MemberwiseClone();
        }
    }
}
