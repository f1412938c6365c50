// Stand-in for the Atlas server: the journal module's manager that the configuration module notifies.
using System;

namespace CALBEREL.Atlas.Journal
{
    public interface IJournalManager
    {
        void RemoveAllJournalEntriesOfUser(Guid a_userGuid);
    }
}
