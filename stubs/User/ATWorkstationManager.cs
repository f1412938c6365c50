// Stand-in for the Atlas server: the workstation manager; a user's functions are those of its config group.
using System.Collections.Generic;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Container;

namespace CALBEREL.Atlas.User
{
    [ATHostObject("WorkstationManager")]
    public class ATWorkstationManager : IATWorkstationManager
    {
        public static ATWorkstationManager Instance { get; } = new ATWorkstationManager();

        private ATWorkstationManager()
        {
        }

        public List<string> GetFunctionsForUser(ATGuid a_userGuid)
        {
            if (!ATUserManager.Instance.UserExists(a_userGuid))
            {
                return new List<string>();
            }

            ATUserSerial user = ATUserManager.Instance.UserGet(a_userGuid, ATUserIncludeFlag.Basic, true, ATUserIncludeFlag.None);
            ATConfigGroup group = ATUserManager.Instance.ConfigGroupQuery(user.ParentObjectGuid, true, false, false);
            return group == null ? new List<string>() : new List<string>(group.Functions);
        }
    }
}
