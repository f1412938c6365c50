using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.Config.Base
{
    /// <summary>
    /// Zugriff auf die Benutzerverwaltung
    /// </summary>
    public static class User
    {
        public static CALBEREL.Atlas.User.IATUserManager UserManager
        {
            get { return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameUserManager) as CALBEREL.Atlas.User.IATUserManager; }
        }

        /// <summary>
        /// Die Sprachen der Benutzer
        /// </summary>
        public static CALBEREL.Atlas.User.Language.IATUserLanguageManager UserLanguageManager
        {
            get { return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, "UserLanguageManager") as CALBEREL.Atlas.User.Language.IATUserLanguageManager; }
        }
    }
}
