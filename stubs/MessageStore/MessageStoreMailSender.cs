// Stand-in for the Atlas server: the message store's mail sender. It reaches no mail server: the mails
// it sends stay in its outbox, with the sender address of the integrated mail server.
using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Threading.Tasks;
using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.MessageStore
{
    /// <summary>
    /// Singleton: checks the recipient with MailAddress, then copies the mail into a locked outbox
    /// with the recipient trimmed and a blank From replaced by the stored or default sender.
    /// </summary>
    [ATHostObject("MessageStoreMailSender")]
    public class MessageStoreMailSender : IMessageStoreMailSender
    {
        private readonly List<MailItem> m_outbox = new List<MailItem>();

        public static MessageStoreMailSender Instance { get; } = new MessageStoreMailSender();

        private MessageStoreMailSender()
        {
        }

        public Task SendEmailAsync(MailItem a_mail)
        {
            if (a_mail == null)
            {
                throw new ArgumentNullException("a_mail");
            }

            try
            {
                new MailAddress((a_mail.To ?? string.Empty).Trim());
            }
            catch (FormatException)
            {
                throw new ArgumentException(string.Format("'{0}' is not a valid e-mail address.", a_mail.To));
            }

            var sent = new MailItem
            {
                From = string.IsNullOrWhiteSpace(a_mail.From) ? Sender : a_mail.From,
                To = a_mail.To.Trim(),
                Subject = a_mail.Subject,
                Body = a_mail.Body,
            };
            lock (m_outbox)
            {
                m_outbox.Add(sent);
            }

            return Task.FromResult(0);
        }

        private static string Sender
        {
            get
            {
                string sender = MessageStoreSettingsManager.Instance.MessageStoreSettings.InternalMailserverSenderEmail;
                return string.IsNullOrWhiteSpace(sender) ? MessageStoreSettingsManager.Instance.InternalMailserverSenderEmailDefault : sender;
            }
        }
    }
}
