// Stand-in for the Atlas server: the login modes of a user under their older names (bits of
// ATUserSerial.LoginMode, the same bits as ATUserLoginMode).
using System;

namespace CALBEREL.Atlas.User
{
    [Flags]
    public enum ATUserLoginModes : uint
    {
        /// <summary>Login with the user's own password at the server.</summary>
        PASSWORD = (uint)ATUserLoginMode.XServer,
    }
}
