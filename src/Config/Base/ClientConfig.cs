using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.Config.Base
{
    /// <summary>
    /// Zugriff auf die Client-Konfiguration (die Einstellungen der Clients der Benutzer)
    /// </summary>
    public static class ClientConfig
    {
        public static CALBEREL.Atlas.ClientConfig.IATCCSrvManager ATCCSrvManager
        {
            // Looked up by name on every access. It is null if the object is missing or of another
            // type.
            get { return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, "ATCCSrvManager") as CALBEREL.Atlas.ClientConfig.IATCCSrvManager; }
        }
    }
}
