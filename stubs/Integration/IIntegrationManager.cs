// Stand-in for the Atlas server: the integration module (links to other programs) that the configuration module notifies.
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.Integration
{
    public interface IIntegrationManager
    {
        void UserChanged(ATUserSerial a_userOld, ATUserSerial a_userNew);

        /// <summary>Whether the presence sync with Skype for Business is set up.</summary>
        bool IsPresenceSyncSkypeEnabled();
    }
}
