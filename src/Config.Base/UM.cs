using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.Config.Base
{
    /// <summary>
    /// Zugriff auf das UM-Modul
    /// </summary>
    public static class UM
    {
        public static CALBEREL.Atlas.UMS.IUMSUserManager UMSUserManager
        {
            get { return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, "UMSUserManager") as CALBEREL.Atlas.UMS.IUMSUserManager; }
        }
    }
}
