using CALBEREL.Atlas.ContactList.Team;
using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.Config.Base
{
    /// <summary>
    /// Zugriff auf die Teams (Arbeits- und Beobachtungsgruppen) des Kontaktlisten-Moduls
    /// </summary>
    public static class Team
    {
        /// <summary>
        /// Die Team-Verwaltung des Servers, null wenn der Server keine bereitstellt
        /// </summary>
        public static ICLTeamAdminManager TeamAdminManager
        {
            // The "as" cast also yields null when the registered object does not implement
            // ICLTeamAdminManager; every access repeats the lookup.
            get { return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, "CLTeamAdminManager") as ICLTeamAdminManager; }
        }
    }
}
