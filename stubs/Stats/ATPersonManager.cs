// Stand-in for the Atlas server: the statistics module's person manager; it keeps its per-user data in memory.
using System;
using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.Stats
{
    [ATHostObject("PersonManager")]
    public class ATPersonManager : ATModuleUserData, IPersonManager
    {
        public static ATPersonManager Instance { get; } = new ATPersonManager();

        public void Delete(ATGuid a_userGuid)
        {
            RemoveUserData(a_userGuid);
        }
    }
}
