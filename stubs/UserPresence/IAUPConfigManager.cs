// Stand-in for the Atlas server: the presence module's configuration manager that the configuration module notifies.
using System;

namespace CALBEREL.Atlas.UserPresence
{
    public partial interface IAUPConfigManager
    {
        void UserRemoved(ATGuid a_userGuid);

        void UserNew(ATGuid a_userGuid, CALBEREL.Atlas.User.ATUserSerial a_user);

        void UserChanged(CALBEREL.Atlas.User.ATUserSerial a_userOld, CALBEREL.Atlas.User.ATUserSerial a_userNew);

        /// <summary>Puts the users' presence configuration back to the defaults; a_done gets the users reset.</summary>
        void ResetUserPresenceConfigToDefault(System.Collections.Generic.List<ATGuid> a_userGuids, Action<System.Collections.Generic.IEnumerable<ATGuid>> a_done);
    }
}
