// Stand-in for the Atlas server: the manager of the e-mail gateway's settings. It keeps them in
// memory and checks the integrated mail server's ports against the listeners of this machine.
using System;
using System.Net.Mail;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Net;

namespace CALBEREL.Atlas.MessageStore
{
    [ATHostObject("MessageStoreSettingsManager")]
    public class MessageStoreSettingsManager : IMessageStoreSettingsManager
    {
        private readonly object m_lock = new object();
        private MessageStoreSettings m_settings = new MessageStoreSettings();

        public static MessageStoreSettingsManager Instance { get; } = new MessageStoreSettingsManager();

        private MessageStoreSettingsManager()
        {
            m_settings.InternalMailserverSenderEmail = InternalMailserverSenderEmailDefault;
        }

        public string InternalMailserverSenderEmailDefault => "atlas@" + ATIPServices.GetLocalFQDN().ToLowerInvariant();

        public MessageStoreSettings MessageStoreSettings
        {
            get
            {
                lock (m_lock)
                {
                    return m_settings.Clone();
                }
            }

            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                MessageStoreSettings settings = value.Clone();
                CheckPort(settings.InternalMailserverPortSmtp, "SMTP");
                CheckPort(settings.InternalMailserverPortImap, "IMAP");
                if (settings.InternalMailserverPortSmtp == settings.InternalMailserverPortImap)
                {
                    throw new ArgumentException("The SMTP and the IMAP port of the integrated mail server must differ.");
                }

                if (settings.CheckExternalMailserver)
                {
                    if (string.IsNullOrWhiteSpace(settings.ExternalMailserver))
                    {
                        throw new ArgumentException("The external mail server needs an address.");
                    }

                    if (settings.ExternalMailserverPortSmtp != 0)
                    {
                        CheckPort(settings.ExternalMailserverPortSmtp, "external SMTP");
                    }

                    settings.ExternalMailserver = settings.ExternalMailserver.Trim();
                }

                settings.InternalMailserverSenderEmail = CheckAddress(settings.InternalMailserverSenderEmail, InternalMailserverSenderEmailDefault);
                settings.MeetingSenderEmail = CheckAddress(settings.MeetingSenderEmail, string.Empty);
                settings.MeetingSenderDisplayName = (settings.MeetingSenderDisplayName ?? string.Empty).Trim();

                lock (m_lock)
                {
                    m_settings = settings;
                }
            }
        }

        public void CheckConfiguredPortsUsedByMailServer()
        {
            MessageStoreSettings settings = MessageStoreSettings;
            foreach (int port in new[] { settings.InternalMailserverPortSmtp, settings.InternalMailserverPortImap })
            {
                if (ATIPServices.IsTcpPortInUse(port))
                {
                    throw new InvalidOperationException(string.Format("The port {0} of the integrated mail server is used by another program.", port));
                }
            }
        }

        private static void CheckPort(int a_port, string a_name)
        {
            if (a_port < 1 || a_port > 65535)
            {
                throw new ArgumentException(string.Format("The {0} port {1} is not valid.", a_name, a_port));
            }
        }

        /// <summary>The trimmed address, the default when it is empty; throws when it is not an e-mail address.</summary>
        private static string CheckAddress(string a_address, string a_default)
        {
            if (string.IsNullOrWhiteSpace(a_address))
            {
                return a_default;
            }

            try
            {
                return new MailAddress(a_address.Trim()).Address;
            }
            catch (FormatException)
            {
                throw new ArgumentException(string.Format("'{0}' is not a valid e-mail address.", a_address));
            }
        }
    }
}
