// Stand-in for the Atlas server: an e-mail as the message store sends it.
using System;

namespace CALBEREL.Atlas.MessageStore
{
    [Serializable]
    public class MailItem
    {
        public string From { get; set; }

        public string To { get; set; }

        public string Subject { get; set; }

        public string Body { get; set; }
    }
}
