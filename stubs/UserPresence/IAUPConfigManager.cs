// Stand-in for the Atlas server: the presence module's configuration manager that the configuration module notifies.
using System;

namespace CALBEREL.Atlas.UserPresence
{
    public partial interface IAUPConfigManager
    {
        void UserRemoved(ATGuid a_userGuid);
    }
}
