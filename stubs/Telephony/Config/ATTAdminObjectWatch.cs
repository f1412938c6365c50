// Stand-in for the Atlas server: what an ATTAdmin session watches of its objects.
using System;

namespace CALBEREL.Atlas.Telephony.Config
{
    [Flags]
    public enum ATTAdminObjectWatch
    {
        NONE = 0,

        /// <summary>Which users' virtual lines use a PBX line.</summary>
        PBXLineUsage = 0x10,
    }
}
