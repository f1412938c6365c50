// Stand-in for the Atlas server: the client configuration service (the settings of the users' clients).
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.ClientConfig
{
    public interface IATCCSrvManager
    {
        /// <summary>Puts the users' client settings back to the defaults; a_done gets the users reset.</summary>
        void ResetUserClientConfigToDefault(List<ATGuid> a_userGuids, Action<IEnumerable<ATGuid>> a_done);
    }
}
