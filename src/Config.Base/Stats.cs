using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.Config.Base
{
    /// <summary>
    /// Zugriff auf das Statistik-Modul
    /// </summary>
    public static class Stats
    {
        public static CALBEREL.Atlas.Stats.IPersonManager PersonManager
        {
            get { return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, "PersonManager") as CALBEREL.Atlas.Stats.IPersonManager; }
        }
    }
}
