// Stand-in for the Atlas server: the UMS module's user manager; it keeps its per-user data in memory.
using System;
using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.UMS
{
    [ATHostObject("UMSUserManager")]
    public class UMSUserManager : ATModuleUserData, IUMSUserManager
    {
        public static UMSUserManager Instance { get; } = new UMSUserManager();

        public void UserRemoved(ATGuid a_userGuid)
        {
            RemoveUserData(a_userGuid);
        }
    }
}
