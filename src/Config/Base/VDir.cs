using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.VDir;

namespace CALBEREL.Atlas.Config.Base
{
    /// <summary>
    /// Zugriff auf die virtuellen Verzeichnisse
    /// </summary>
    public static class VDir
    {
        /// <summary>
        /// Die Konfiguration der virtuellen Verzeichnisse (Lizenzwarnungen je Konfigurationsgruppe)
        /// </summary>
        public static IVDConfig VDConfig
        {
            // Looked up per access; null when the loader has no IVDConfig under this name.
            get { return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, "VDConfig") as IVDConfig; }
        }
    }
}
