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
    }
}
