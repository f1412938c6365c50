// Stand-in for the Atlas server: when the presence module sets a user away.
using System;

namespace CALBEREL.Atlas.UserPresence
{
    [Flags]
    public enum AUPAwayFlags
    {
        None = 0,
        PresenceOnConsoleLock = 0x01,
    }
}
