// Stand-in for the Atlas server: the integration module (links to other programs) that the configuration module notifies.
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.Integration
{
    public interface IIntegrationManager
    {
        void UserChanged(ATUserSerial a_userOld, ATUserSerial a_userNew);
    }
}
