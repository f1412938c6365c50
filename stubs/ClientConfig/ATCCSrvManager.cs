// Stand-in for the Atlas server: the client configuration service; it keeps the settings each user's
// clients saved in memory; without them the defaults of the user's config group apply.
using System;
using System.Collections.Generic;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.ClientConfig
{
    [ATHostObject("ATCCSrvManager")]
    public class ATCCSrvManager : ATModuleUserData, IATCCSrvManager
    {
        public static ATCCSrvManager Instance { get; } = new ATCCSrvManager();

        private ATCCSrvManager()
        {
        }

        public void ResetUserClientConfigToDefault(List<ATGuid> a_userGuids, Action<IEnumerable<ATGuid>> a_done)
        {
            ResetUsersToDefault(a_userGuids, a_done);
        }
    }
}
