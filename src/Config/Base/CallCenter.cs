/*
 * Fetches the call center configuration manager from the loader by name on every access.
 */
using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.Config.Base
{
    /// <summary>
    /// Zugriff auf das Call-Center-Modul
    /// </summary>
    public static class CallCenter
    {
        public static CALBEREL.Atlas.TeamDesk.ICCConfigurationManager CCConfigurationManager
        {
            // The as cast yields null for a missing or wrong-typed object.
            get { return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, "CCConfigurationManager") as CALBEREL.Atlas.TeamDesk.ICCConfigurationManager; }
        }
    }
}
