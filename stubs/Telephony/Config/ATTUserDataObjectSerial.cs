// Stand-in for the Atlas server: the telephony data of a user (how its primary line is chosen, its
// SIP softphone credentials).
using System;

namespace CALBEREL.Atlas.Telephony.Config
{
    [Serializable]
    public class ATTUserDataObjectSerial
    {
        public ATTUserDataObjectSerial(ATGuid a_userGuid)
        {
            UserGuid = a_userGuid ?? ATGuid.EmptyGuid();
        }

        public ATGuid UserGuid { get; private set; }

        /// <summary>The primary line follows the user's telephone number.</summary>
        public bool SyncUserNumber { get; set; }

        /// <summary>The user's clients choose the primary line.</summary>
        public bool DynamicPrimaryLine { get; set; }

        /// <summary>The SIP softphone credentials (ATTFmcSipSoftphoneData.Serialize); null when none are set.</summary>
        public string FmcSipSoftphoneData { get; set; }

        public ATTUserDataObjectSerial Clone()
        {
            var clone = (ATTUserDataObjectSerial)MemberwiseClone();
            clone.UserGuid = new ATGuid(UserGuid);
            return clone;
        }
    }
}
