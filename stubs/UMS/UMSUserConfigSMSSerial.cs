// Stand-in for the Atlas server: the SMS settings of a user in the UMS.
using System;
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.UMS
{
    [Serializable]
    public class UMSUserConfigSMSSerial
    {
        public ATGuid UserGuid { get; set; } = ATGuid.EmptyGuid();

        /// <summary>The number the SMS notifications go to.</summary>
        public string SmsNotificationCallingNumber { get; set; } = string.Empty;

        public ATUserUmsCallingNumberSource SmsNotificationCallingNumberSource { get; set; }

        /// <summary>The number the user's SMS are sent from.</summary>
        public string SmsSenderCallingNumber { get; set; } = string.Empty;

        public ATUserUmsCallingNumberSource SmsSenderCallingNumberSource { get; set; }

        public UMSUserConfigSMSSerial Clone()
        {
            return (UMSUserConfigSMSSerial)MemberwiseClone();
        }
    }
}
