using CALBEREL.Atlas.DirectoryConnector;
using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.Config.Base
{
    /// <summary>
    /// Zugriff auf das Directory-Connector-Modul
    /// </summary>
    public static class Connector
    {
        /// <summary>
        /// Der Dienst des Directory-Connector-Moduls (Connector-Typen, Konfigurationen, Läufe), null wenn das Modul fehlt
        /// </summary>
        public static IDCService ConnectorService
        {
            // This uses ModuleIdDirectoryConnector, unlike the other lookups, which use
            // ModuleIdAtlas.
            get { return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdDirectoryConnector, "DCService") as IDCService; }
        }
    }
}
