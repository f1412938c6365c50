// Stand-in for the Atlas server: what a presence template forbids its users.
using System;

namespace CALBEREL.Atlas.UserPresence
{
    [Flags]
    public enum AUPPolicy
    {
        None = 0,
        NoProfileTemplatesAdd = 0x01,
    }
}
