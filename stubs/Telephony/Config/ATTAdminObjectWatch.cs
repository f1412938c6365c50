// Stand-in for the Atlas server: what an ATTAdmin session watches of its objects.
using System;

namespace CALBEREL.Atlas.Telephony.Config
{
    [Flags]
    public enum ATTAdminObjectWatch
    {
        NONE = 0,

        /// <summary>The state of a PBX's link.</summary>
        PBX_WATCH = 0x1,

        /// <summary>Whether the PBX's link comes up without errors (the "happy flow" of its setup).</summary>
        HAPPYFLOW_WATCH = 0x2,

        /// <summary>Which users' virtual lines use a PBX line.</summary>
        PBXLineUsage = 0x10,
    }
}
