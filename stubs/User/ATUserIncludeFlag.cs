// Stand-in for the Atlas server: which parts of a user the user manager reads.
using System;

namespace CALBEREL.Atlas.User
{
    [Flags]
    public enum ATUserIncludeFlag
    {
        None = 0,
        NONE = None,
        EmptyInclude = None,
        Basic = 1,
        Minimum = Basic,
        Serial = 2,
        Settings = 4,
        Profile = 8,
        AccessInfo = 16,
        AdminAccess = 32,
        ConflictInfo = 64,
        UMS = 128,
        ATAttributes = 256,
        UserCommonInfoStatic = 512,
        ATUserIncludeFlagConfigGroup = 1024,
        ATUserIncludeNoDevices = 2048,
        ATUserIncludeNoLicense = 4096,
        All = Basic | Serial | Settings | Profile | AccessInfo | AdminAccess | ConflictInfo | UMS | ATAttributes | UserCommonInfoStatic | ATUserIncludeFlagConfigGroup,
    }
}
