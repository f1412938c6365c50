// Stand-in for the Atlas server: the presence module's configuration manager; it keeps its per-user data in memory.
using System;
using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.UserPresence
{
    [ATHostObject("AUPConfigManager")]
    public partial class AUPConfigManager : ATModuleUserData, IAUPConfigManager
    {
        public static AUPConfigManager Instance { get; } = new AUPConfigManager();

        public void UserRemoved(ATGuid a_userGuid)
        {
            RemoveUserData(a_userGuid);
        }
    }
}
