// Stand-in for the Atlas server: the journal module's manager; it keeps its per-user data in memory.
using System;
using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.Journal
{
    [ATHostObject("JournalManager")]
    public class JournalManager : ATModuleUserData, IJournalManager
    {
        public static JournalManager Instance { get; } = new JournalManager();

        public void RemoveAllJournalEntriesOfUser(Guid a_userGuid)
        {
            RemoveUserData(a_userGuid);
        }
    }
}
