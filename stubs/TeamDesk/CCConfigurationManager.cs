// Stand-in for the Atlas server: the call-center module's configuration manager; it keeps its per-user data in memory.
using System;
using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.TeamDesk
{
    [ATHostObject("CCConfigurationManager")]
    public class CCConfigurationManager : ATModuleUserData, ICCConfigurationManager
    {
        public static CCConfigurationManager Instance { get; } = new CCConfigurationManager();

        public void OnUserRemoved(Guid a_userGuid)
        {
            RemoveUserData(a_userGuid);
        }
    }
}
