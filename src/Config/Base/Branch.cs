using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Container;

namespace CALBEREL.Atlas.Config.Base
{
    /// <summary>
    /// Zugriff auf die Standorte (die Benutzerverwaltung stellt den Branch-Manager)
    /// </summary>
    public static class Branch
    {
        /// <summary>
        /// The user manager object also serves as branch manager. It is null if it does not
        /// implement IATBranchManager.
        /// </summary>
        public static IATBranchManager BranchManager
        {
            get { return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameUserManager) as IATBranchManager; }
        }

        /// <summary>
        /// Prüft, ob die GUID einen Standort bezeichnet (und nicht z. B. eine Konfigurationsgruppe)
        /// </summary>
        public static bool IsBranch(ATGuid a_guid)
        {
            IATBranchManager manager = BranchManager;
            // A null GUID or a missing manager gives false. Unlike Branches, this passes true as
            // the third argument instead of the client setting.
            return manager != null && a_guid != null && manager.BranchQueryAll(false, false, true).Any(b => b.ObjectGuid.Equals(a_guid));
        }

        /// <summary>
        /// Alle Standorte, die der Client sehen darf
        /// </summary>
        public static IEnumerable<ATBranch> Branches
        {
            get
            {
                IATBranchManager manager = BranchManager;
                // Without a manager an empty list comes back, never null.
                return manager == null ? new List<ATBranch>() : manager.BranchQueryAll(false, false, ATConfigFile.ClientConfigShowInternalBranches);
            }
        }
    }
}
