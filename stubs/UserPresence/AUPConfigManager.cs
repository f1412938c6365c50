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

        /// <summary>A new user starts with the default presence configuration.</summary>
        public void UserNew(ATGuid a_userGuid, CALBEREL.Atlas.User.ATUserSerial a_user)
        {
            SetUserData(a_userGuid, new AUPUserConfig());
        }

        /// <summary>A changed user keeps its configuration; a user the module did not know yet gets the default one.</summary>
        public void UserChanged(CALBEREL.Atlas.User.ATUserSerial a_userOld, CALBEREL.Atlas.User.ATUserSerial a_userNew)
        {
            lock (this)
            {
                if (!(GetUserData(a_userNew.ObjectGuid) is AUPUserConfig))
                {
                    SetUserData(a_userNew.ObjectGuid, new AUPUserConfig());
                }
            }
        }

        public void ResetUserPresenceConfigToDefault(System.Collections.Generic.List<ATGuid> a_userGuids, Action<System.Collections.Generic.IEnumerable<ATGuid>> a_done)
        {
            var done = new System.Collections.Generic.List<ATGuid>();
            foreach (ATGuid userGuid in a_userGuids ?? new System.Collections.Generic.List<ATGuid>())
            {
                if (CALBEREL.Atlas.User.ATUserManager.Instance.UserExists(userGuid))
                {
                    SetUserData(userGuid, new AUPUserConfig());
                    done.Add(userGuid);
                }
            }

            a_done?.Invoke(done);
        }
    }
}
