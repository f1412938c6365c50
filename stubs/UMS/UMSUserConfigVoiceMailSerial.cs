// Stand-in for the Atlas server: the voicemail settings of a user in the UMS.
using System;
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.UMS
{
    [Serializable]
    public class UMSUserConfigVoiceMailSerial
    {
        public ATGuid UserGuid { get; set; } = ATGuid.EmptyGuid();

        /// <summary>The number under which the user reaches the voicemail from outside.</summary>
        public string RemoteAccessCallingNumber { get; set; } = string.Empty;

        public ATUserUmsCallingNumberSource RemoteAccessCallingNumberSource { get; set; }

        /// <summary>The number whose calls the voicemail takes.</summary>
        public string VoiceMailCallingNumber { get; set; } = string.Empty;

        public ATUserUmsCallingNumberSource VoiceMailCallingNumberSource { get; set; }

        public UMSMailBoxAccountTypeEnum MailBoxAccessMode { get; set; }

        public string MailBoxAccessUserName { get; set; } = string.Empty;

        public UMSMailBoxAccessType MailBoxAccessType { get; set; }

        public UMSUserConfigVoiceMailSerial Clone()
        {
            return (UMSUserConfigVoiceMailSerial)MemberwiseClone();
        }
    }
}
