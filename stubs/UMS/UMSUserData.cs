// Stand-in for the Atlas server: what the UMS user manager keeps of one user.
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.UMS
{
    internal class UMSUserData
    {
        /// <summary>The user as the UMS last heard of it.</summary>
        public ATUserSerial User { get; set; }

        public UMSUserConfigFaxSerial Fax { get; set; }

        public UMSUserConfigSMSSerial Sms { get; set; }

        public UMSUserConfigVoiceMailSerial VoiceMail { get; set; }

        /// <summary>The voicemail PIN; null when none is set.</summary>
        public string VoiceMailPin { get; set; }

        /// <summary>Where the user's messages are stored (the server's own message store by default).</summary>
        public string StorageType { get; set; } = UMSUserManager.StorageTypeMessageStore;

        /// <summary>How the message store is synchronised (0 = not at all).</summary>
        public int SyncType { get; set; }

        /// <summary>The parameter of the storage type (e.g. the mailbox); empty for the server's own store.</summary>
        public string StorageTypeParam { get; set; } = string.Empty;

        /// <summary>Calls from the chat are allowed (1) or not (0).</summary>
        public int ChatAllowCall { get; set; } = 1;
    }
}
