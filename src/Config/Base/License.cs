using CALBEREL.Atlas.License;
using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.Config.Base
{
    /// <summary>
    /// Zugriff auf die Lizenzverwaltung des Servers
    /// </summary>
    public static class License
    {
        /// <summary>
        /// Die Lizenzkonfiguration (installiertes Lizenzpaket, Hardware-ID, ...)
        /// </summary>
        public static IATLicenseConfiguration2 LicenseConfiguration
        {
            // Looked up by name on every access. It is null if the object is missing or does not
            // implement IATLicenseConfiguration2.
            get { return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, "LicenseConfiguration") as IATLicenseConfiguration2; }
        }
    }
}
