// Stand-in for the Atlas server: the entry to the server's health management.
namespace CALBEREL.Atlas.HealthManagement
{
    public static class ATHealthManagementServices
    {
        public static IATHealthManager GetHealthManager()
        {
            return ATHealthManager.Instance;
        }
    }
}
