// Stand-in for the Atlas server: a Mobile Control (MXP) certificate of a user's mobile line, as the
// telephony configuration services keep it.
using System;

namespace CALBEREL.Atlas.Telephony.Config.MXP
{
    [Serializable]
    public class TMXPCertItem
    {
        /// <summary>The certificate's own GUID.</summary>
        public ATGuid ATGuid { get; set; } = ATGuid.NewGuid();

        /// <summary>The user the certificate belongs to.</summary>
        public ATGuid ATUser { get; set; } = ATGuid.EmptyGuid();

        /// <summary>The Mobile Control PBX that issued the certificate.</summary>
        public ATGuid ATPBX { get; set; } = ATGuid.EmptyGuid();

        public ATTMXPCertState ATState { get; set; } = ATTMXPCertState.requested;

        /// <summary>The TAN with which the device fetches the certificate.</summary>
        public string TAN { get; set; }

        /// <summary>The day the TAN (and the certificate not fetched with it) expires.</summary>
        public DateTime ATTANExpired { get; set; }

        public TMXPCertItem Clone()
        {
            TMXPCertItem item = (TMXPCertItem)MemberwiseClone();
            item.ATGuid = new ATGuid(ATGuid);
            item.ATUser = new ATGuid(ATUser);
            item.ATPBX = new ATGuid(ATPBX);
            return item;
        }
    }
}
