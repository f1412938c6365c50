// Stand-in for the Atlas server: one use of a PBX line by a user's virtual line.
using System;

namespace CALBEREL.Atlas.Telephony.Config
{
    [Serializable]
    public class ATTAdminPBXLineUsage
    {
        public ATTAdminPBXLineUsage(ATGuid a_pbxLineGuid, ATGuid a_userGuid, ATGuid a_virtualLineGuid)
        {
            PBXLineGuid = a_pbxLineGuid;
            UserGuid = a_userGuid;
            VirtualLineGuid = a_virtualLineGuid;
        }

        public ATGuid PBXLineGuid { get; private set; }

        public ATGuid UserGuid { get; private set; }

        public ATGuid VirtualLineGuid { get; private set; }
    }
}
