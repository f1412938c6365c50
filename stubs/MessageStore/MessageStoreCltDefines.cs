// Stand-in for the Atlas server: the message store's definitions shared with its clients.
namespace CALBEREL.Atlas.MessageStore
{
    public static class MessageStoreCltDefines
    {
        /// <summary>How the e-mail gateway encrypts its connection to an external SMTP server.</summary>
        public enum SMTPEncryptionModes
        {
            /// <summary>No encryption.</summary>
            Disabled = 0,

            /// <summary>Encrypted when the server offers it (STARTTLS if available).</summary>
            Enabled = 1,

            /// <summary>Always STARTTLS; the mail is not sent without it.</summary>
            StartTLS = 2,

            /// <summary>An SSL/TLS connection from the start (implicit TLS).</summary>
            SSL = 3,
        }
    }
}
