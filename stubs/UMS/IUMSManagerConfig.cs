// Stand-in for the Atlas server: the UMS module's configuration managers.
namespace CALBEREL.Atlas.UMS
{
    public interface IUMSManagerConfig
    {
        IUMSUserManager ManagerUMSUser { get; }

        IUMSPhoneAccessManager ManagerPhoneAccess { get; }

        IUMSWorkflowManager ManagerWorkflow { get; }

        IUMSISDNGatewayManager ManagerISDNGateway { get; }

        IUMSServicesManager ManagerServices { get; }
    }
}
