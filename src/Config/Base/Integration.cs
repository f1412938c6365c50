using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.Config.Base
{
    /// <summary>
    /// Zugriff auf das Integrations-Modul (Anbindung anderer Programme)
    /// </summary>
    public static class Integration
    {
        public static CALBEREL.Atlas.Integration.IIntegrationManager IntegrationManager
        {
            // Looked up by name on every access. It is null if the object is missing or of another
            // type.
            get { return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, "IntegrationManager") as CALBEREL.Atlas.Integration.IIntegrationManager; }
        }
    }
}
