// Stand-in for the Atlas server: hands out the UMS module's configuration managers.
using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.UMS
{
    [ATHostObject("UMSManagerConfig")]
    public class UMSManagerConfig : IUMSManagerConfig
    {
        public static UMSManagerConfig Instance { get; } = new UMSManagerConfig();

        private UMSManagerConfig()
        {
        }

        public IUMSUserManager ManagerUMSUser => UMSUserManager.Instance;

        public IUMSPhoneAccessManager ManagerPhoneAccess => UMSPhoneAccessManager.Instance;

        public IUMSWorkflowManager ManagerWorkflow => UMSWorkflowManager.Instance;

        public IUMSISDNGatewayManager ManagerISDNGateway => UMSISDNGatewayManager.Instance;

        public IUMSServicesManager ManagerServices => UMSServicesManager.Instance;
    }
}
