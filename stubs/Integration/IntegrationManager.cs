// Stand-in for the Atlas server: the integration module; it keeps the users as it last heard of them in memory.
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.Integration
{
    [ATHostObject("IntegrationManager")]
    public class IntegrationManager : ATModuleUserData, IIntegrationManager
    {
        public static IntegrationManager Instance { get; } = new IntegrationManager();

        private IntegrationManager()
        {
        }

        public void UserChanged(ATUserSerial a_userOld, ATUserSerial a_userNew)
        {
            SetUserData(a_userNew.ObjectGuid, a_userNew.Clone());
        }

        /// <summary>From the appSetting "IntegrationManager.PresenceSyncSkypeEnabled"; a plain installation has no Skype for Business.</summary>
        public bool IsPresenceSyncSkypeEnabled()
        {
            return CALBEREL.Atlas.Config.ATAppSettings.GetBool("IntegrationManager.PresenceSyncSkypeEnabled", false);
        }
    }
}
