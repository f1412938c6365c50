using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.Config.Base
{
    /// <summary>
    /// Zugriff auf die Benutzerverwaltung
    /// </summary>
    public static class User
    {
        /// <summary>
        /// It uses the loader's own name constant rather than a literal, unlike the other getters
        /// here.
        /// </summary>
        public static CALBEREL.Atlas.User.IATUserManager UserManager
        {
            get { return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameUserManager) as CALBEREL.Atlas.User.IATUserManager; }
        }

        /// <summary>
        /// Der Container, in dem neue Benutzer unter dem Elternobjekt angelegt werden: bei einem Standort
        /// seine Standard-Konfigurationsgruppe, sonst das Elternobjekt selbst
        /// </summary>
        public static ATGuid GetUserContainerId(ATGuid a_parentId)
        {
            CALBEREL.Atlas.User.IATBranchManager branchManager = Branch.BranchManager;
            // A null parent or a missing branch manager returns the parent unchanged, which may be
            // null.
            if (branchManager != null && a_parentId != null)
            {
                // Every call queries the branches anew and scans them linearly; the first branch
                // whose ObjectGuid equals the parent wins.
                foreach (CALBEREL.Atlas.Container.ATBranch branch in branchManager.BranchQueryAll(false, false, true))
                {
                    if (branch.ObjectGuid.Equals(a_parentId))
                    {
                        return branch.GuidConfigGroupDefault;
                    }
                }
            }

            // A parent that matches no branch, such as a config group, is itself the container.
            return a_parentId;
        }

        /// <summary>
        /// Die Sprachen der Benutzer
        /// </summary>
        public static CALBEREL.Atlas.User.Language.IATUserLanguageManager UserLanguageManager
        {
            get { return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, "UserLanguageManager") as CALBEREL.Atlas.User.Language.IATUserLanguageManager; }
        }

        /// <summary>
        /// Die Beziehungsarten mit ihren Anzeigenamen, für eine Auswahlliste
        /// </summary>
        public static System.Collections.Generic.List<CALBEREL.Atlas.Visualization.ATVisualListItem> GetUserRelationshipTypes(System.Collections.Generic.List<CALBEREL.Atlas.User.ATUserRelationshipType> a_types)
        {
            CALBEREL.Atlas.User.IATUserManager manager = UserManager;
            // Without a user manager this is an empty list, never null, so a selection list can
            // bind it directly.
            return manager == null ? new System.Collections.Generic.List<CALBEREL.Atlas.Visualization.ATVisualListItem>() : manager.GetUserRelationshipTypes(a_types);
        }

        /// <summary>
        /// Die Beziehungsmodi mit ihren Anzeigenamen, für eine Auswahlliste
        /// </summary>
        public static System.Collections.Generic.List<CALBEREL.Atlas.Visualization.ATVisualListItem> GetUserRelationsshipModes(System.Collections.Generic.List<CALBEREL.Atlas.User.ATUserRelationshipMode> a_modes)
        {
            CALBEREL.Atlas.User.IATUserManager manager = UserManager;
            // Same fallback as GetUserRelationshipTypes.
            return manager == null ? new System.Collections.Generic.List<CALBEREL.Atlas.Visualization.ATVisualListItem>() : manager.GetUserRelationshipModes(a_modes);
        }

        /// <summary>
        /// Die Fotos der Benutzer
        /// </summary>
        public static CALBEREL.Atlas.User.IATUserPhotoManager UserPhotoManager
        {
            get { return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, "UserPhotoManager") as CALBEREL.Atlas.User.IATUserPhotoManager; }
        }

        /// <summary>
        /// Die Beziehungen der Benutzer in der Kontaktliste
        /// </summary>
        public static CALBEREL.Atlas.User.IATUserRelationshipManager UserRelationshipManager
        {
            get { return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, "UserRelationshipManager") as CALBEREL.Atlas.User.IATUserRelationshipManager; }
        }

        /// <summary>
        /// Die Arbeitsplätze der Benutzer (die Funktionen, die ihre Clients nutzen dürfen)
        /// </summary>
        public static CALBEREL.Atlas.User.IATWorkstationManager WorkstationManager
        {
            get { return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, "WorkstationManager") as CALBEREL.Atlas.User.IATWorkstationManager; }
        }
    }
}
