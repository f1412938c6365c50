using CALBEREL.Atlas.Federation;
using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.Config.Base
{
    /// <summary>
    /// Zugriff auf die Einstellungen des Federation-Moduls
    /// </summary>
    public static class Federation
    {
        /// <summary>
        /// Der Manager der Federation-Einstellungen (lokaler Endpunkt, Zertifikat, statische Routen)
        /// </summary>
        public static IFederationSettingsManager FederationSettingsManager
        {
            // Looked up by name on every access. It is null if the object is missing or of another
            // type.
            get { return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, "FederationSettingsManager") as IFederationSettingsManager; }
        }
    }
}
