/*
 * Fetches the journal manager from the loader by name, anew on each access.
 */
using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.Config.Base
{
    /// <summary>
    /// Zugriff auf das Journal-Modul
    /// </summary>
    public static class Journal
    {
        public static CALBEREL.Atlas.Journal.IJournalManager JRNManager
        {
            // Null if absent or of another type.
            get { return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, "JournalManager") as CALBEREL.Atlas.Journal.IJournalManager; }
        }
    }
}
