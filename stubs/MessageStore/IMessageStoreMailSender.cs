// Stand-in for the Atlas server: sends e-mails of the server (e.g. a new password) through the e-mail gateway.
using System.Threading.Tasks;

namespace CALBEREL.Atlas.MessageStore
{
    public interface IMessageStoreMailSender
    {
        /// <summary>Checks the mail and hands it to the gateway; a mail without a valid recipient is refused at once.</summary>
        Task SendEmailAsync(MailItem a_mail);
    }
}
