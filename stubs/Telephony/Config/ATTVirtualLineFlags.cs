// Stand-in for the Atlas server: the kinds of a user's virtual line.
using System;

namespace CALBEREL.Atlas.Telephony.Config
{
    [Flags]
    public enum ATTVirtualLineFlags
    {
        None = 0,

        /// <summary>The user's first (primary) line.</summary>
        PrimaryLine = 1,

        /// <summary>The line rings at any of the user's devices (AnyDevice).</summary>
        AnyDeviceLine = 2,

        /// <summary>The line of the user's conferences.</summary>
        ConferenceLine = 4,

        /// <summary>The user's clients choose the primary line.</summary>
        DynamicPrimaryLine = 8,
    }
}
