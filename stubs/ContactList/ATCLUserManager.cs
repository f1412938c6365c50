// Stand-in for the Atlas server: the contact-list module's user manager; it keeps its per-user data in memory.
using System;
using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.ContactList
{
    [ATHostObject("CLUserManager")]
    public class ATCLUserManager : ATModuleUserData, IATCLUserManager
    {
        public static ATCLUserManager Instance { get; } = new ATCLUserManager();

        public void UserRemoved(ATGuid a_userGuid)
        {
            RemoveUserData(a_userGuid);
        }
    }
}
