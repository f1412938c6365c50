// Stand-in for the Atlas server: the parts of a user's presence configuration (as read-only or default marks).
using System;

namespace CALBEREL.Atlas.UserPresence
{
    [Flags]
    public enum AUPUserConfigData
    {
        None = 0,
        GroupWareAutoReadOnly = 0x01,
        AwayAutoReadOnly = 0x02,
        SignedOffAutoReadOnly = 0x04,
        SignedOnAutoReadOnly = 0x08,
        SkypeForBusinessSyncReadOnly = 0x10,
        MsTeamsSyncReadOnly = 0x20,
    }
}
