// Stand-in for the Atlas server: the statistics module's person manager that the configuration module notifies.
using System;

namespace CALBEREL.Atlas.Stats
{
    public interface IPersonManager
    {
        void Delete(ATGuid a_userGuid);
    }
}
