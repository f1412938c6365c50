// Stand-in for the Atlas server: the ways a user may log in (bits of ATUserSerial.LoginMode).
using System;

namespace CALBEREL.Atlas.User
{
    [Flags]
    public enum ATUserLoginMode
    {
        None = 0,
        System = 1,
        XServer = 2,
        OtherSystem = 4,
    }
}
