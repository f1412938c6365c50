// Stand-in for the Atlas server: the message store's server-side definitions.
using System;

namespace CALBEREL.Atlas.MessageStore
{
    public static class MessageStoreSrvDefines
    {
        public static class MessageStore
        {
            /// <summary>
            /// The extended settings of the e-mail gateway: each field "ExtendedProperty" + the name of the
            /// MessageStoreSettings property it stands for, holding the setting's name and description.
            /// </summary>
            public static class ExtendedProperties
            {
                public static readonly Tuple<string, string> ExtendedPropertyInternalMailserverPortSmtp =
                    Tuple.Create("InternalSmtpPort", "TCP port on which the integrated mail server receives mail (SMTP).");

                public static readonly Tuple<string, string> ExtendedPropertyInternalMailserverPortImap =
                    Tuple.Create("InternalImapPort", "TCP port on which the integrated mail server serves the mailboxes (IMAP).");

                public static readonly Tuple<string, string> ExtendedPropertyInternalMailserverMaxMessageSizeKB =
                    Tuple.Create("MaxMessageSizeKB", "Largest e-mail the gateway accepts, in KB.");

                public static readonly Tuple<string, string> ExtendedPropertyInternalMailserverLogSmtpSessions =
                    Tuple.Create("LogSmtpSessions", "Write the SMTP sessions of the gateway to the log (1 = on, 0 = off).");
            }
        }
    }
}
