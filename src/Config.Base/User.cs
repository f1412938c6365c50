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
    }
}
