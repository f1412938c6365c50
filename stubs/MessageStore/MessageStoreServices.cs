// Stand-in for the Atlas server: the message store (e-mail resources) services; it keeps its per-user data in memory.
// Its e-mail gateway works on the settings it was last given and reaches no mail server: sent mail stays in its outbox.
using System;
using System.Collections.Generic;
using System.Net.Mail;
using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.MessageStore
{
    /// <summary>
    /// Keeps each user's mailbox address as module user data and holds, under one lock, the gateway
    /// settings last applied: each Update method copies only its own group of fields from the
    /// stored settings onto them, starting from a clone of the stored settings the first time.
    /// SendTestEMail validates the recipient, uses the applied settings or, before any update, the
    /// stored ones, picks the relay (port 25 when 0) or the integrated server as route, and adds a
    /// MailMessage from the integrated sender address to its outbox.
    /// </summary>
    [ATHostObject("MessageStoreServices")]
    public class MessageStoreServices : ATModuleUserData, IMessageStoreServices
    {
        public static MessageStoreServices Instance { get; } = new MessageStoreServices();

        private readonly object m_gatewayLock = new object();
        private readonly List<MailMessage> m_outbox = new List<MailMessage>();
        private MessageStoreSettings m_appliedSettings;

        public void DeleteMessageStoreUser(ATGuid a_userGuid)
        {
            RemoveUserData(a_userGuid);
        }

        /// <summary>The user's mailbox: its e-mail address, else its account name at the sender domain.</summary>
        public void AddMessageStoreUser(CALBEREL.Atlas.User.ATUserSerial a_user)
        {
            string address = a_user.Email;
            if (string.IsNullOrWhiteSpace(address))
            {
                string sender = MessageStoreSettingsManager.Instance.MessageStoreSettings.InternalMailserverSenderEmail;
                string domain = string.IsNullOrEmpty(sender) || sender.IndexOf('@') < 0 ? "localhost" : sender.Substring(sender.IndexOf('@') + 1);
                address = (a_user.AccountName ?? a_user.ObjectGuid.ToString()).Trim() + "@" + domain;
            }

            SetUserData(a_user.ObjectGuid, address.Trim());
        }

        #region e-mail gateway

        public void UpdateMailServerSettings()
        {
            MessageStoreSettings stored = MessageStoreSettingsManager.Instance.MessageStoreSettings;
            lock (m_gatewayLock)
            {
                MessageStoreSettings applied = m_appliedSettings ?? stored.Clone();
                applied.InternalMailserverSenderEmail = stored.InternalMailserverSenderEmail;
                applied.InternalMailserverPortSmtp = stored.InternalMailserverPortSmtp;
                applied.InternalMailserverPortImap = stored.InternalMailserverPortImap;
                applied.InternalMailserverMaxMessageSizeKB = stored.InternalMailserverMaxMessageSizeKB;
                applied.InternalMailserverLogSmtpSessions = stored.InternalMailserverLogSmtpSessions;
                applied.MeetingSenderEmail = stored.MeetingSenderEmail;
                applied.MeetingSenderDisplayName = stored.MeetingSenderDisplayName;
                m_appliedSettings = applied;
            }
        }

        public void UpdateMailServerRelaySettings()
        {
            MessageStoreSettings stored = MessageStoreSettingsManager.Instance.MessageStoreSettings;
            lock (m_gatewayLock)
            {
                MessageStoreSettings applied = m_appliedSettings ?? stored.Clone();
                applied.CheckExternalMailserver = stored.CheckExternalMailserver;
                applied.ExternalMailserverType = stored.ExternalMailserverType;
                applied.ExternalMailserver = stored.ExternalMailserver;
                applied.ExternalMailserverPortSmtp = stored.ExternalMailserverPortSmtp;
                applied.CheckExternalMailserverSMTPAuthenticate = stored.CheckExternalMailserverSMTPAuthenticate;
                applied.ExternalMailserverSMTPEncryptionMode = stored.ExternalMailserverSMTPEncryptionMode;
                applied.ExternalMailserverSMTPUsername = stored.ExternalMailserverSMTPUsername;
                applied.ExternalMailserverSMTPPassword = stored.ExternalMailserverSMTPPassword;
                m_appliedSettings = applied;
            }
        }

        /// <summary>
        /// The stand-in's gateway reaches no mail server: the test e-mail is checked as the gateway would
        /// send it and put into its outbox with the route it would take.
        /// </summary>
        public void SendTestEMail(string a_emailAddress)
        {
            MailAddress recipient;
            try
            {
                recipient = new MailAddress((a_emailAddress ?? string.Empty).Trim());
            }
            catch (FormatException)
            {
                throw new ArgumentException(string.Format("'{0}' is not a valid e-mail address.", a_emailAddress));
            }

            lock (m_gatewayLock)
            {
                MessageStoreSettings settings = m_appliedSettings ?? MessageStoreSettingsManager.Instance.MessageStoreSettings;
                string route;
                if (settings.CheckExternalMailserver)
                {
                    if (settings.CheckExternalMailserverSMTPAuthenticate && string.IsNullOrWhiteSpace(settings.ExternalMailserverSMTPUsername))
                    {
                        throw new InvalidOperationException("The external mail server asks for authentication, but no user name is set.");
                    }

                    route = string.Format("{0}:{1}", settings.ExternalMailserver, settings.ExternalMailserverPortSmtp == 0 ? 25 : settings.ExternalMailserverPortSmtp);
                }
                else
                {
                    route = string.Format("integrated mail server, port {0}", settings.InternalMailserverPortSmtp);
                }

                var mail = new MailMessage(new MailAddress(settings.InternalMailserverSenderEmail), recipient)
                {
                    Subject = "Test e-mail of the e-mail gateway",
                    Body = "This test e-mail was sent through " + route + ".",
                };
                m_outbox.Add(mail);
            }
        }

        #endregion
    }
}
