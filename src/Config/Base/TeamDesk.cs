using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.TeamDesk;

namespace CALBEREL.Atlas.Config.Base
{
    /// <summary>
    /// Zugriff auf das Call-Center-Modul (TeamDesk)
    /// </summary>
    public static class TeamDesk
    {
        /// <summary>
        /// Der Lizenz-Manager des Call-Centers (fehlende Agenten-Lizenzen, Lizenzen neu laden)
        /// </summary>
        public static IATTeamDeskLicenseManager TeamDeskLicenseManager
        {
            // The name comes from a loader constant; a missing or mismatched object yields null
            // rather than an exception.
            get { return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameTeamDeskLicenseManager) as IATTeamDeskLicenseManager; }
        }
    }
}
