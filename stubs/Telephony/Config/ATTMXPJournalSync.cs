// Stand-in for the Atlas server: how the mobile client (MXP) syncs its call journal with the server.
using System;

namespace CALBEREL.Atlas.Telephony.Config
{
    [Flags]
    public enum ATTMXPJournalSync
    {
        None = 0,
        UpSync = 0x01,
    }
}
