// Stand-in for the Atlas server: the virtual directory module's configuration, kept in memory:
// per config group, the virtual directories it uses. Each one needs a licence, and the
// stand-in's server holds none, so each one warns.
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.License;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Resource;

namespace CALBEREL.Atlas.VDir
{
    [ATHostObject("VDConfig")]
    public class VDConfig : IVDConfig
    {
        public static VDConfig Instance { get; } = new VDConfig();

        /// <summary>Config group GUID to the names of the virtual directories it uses.</summary>
        private readonly Dictionary<ATGuid, List<string>> m_directories = new Dictionary<ATGuid, List<string>>();

        private VDConfig()
        {
        }

        public Dictionary<ATGuid, Dictionary<string, VDLicenseWarning>> GetLicenseWarning()
        {
            bool licensed = ATLicenseConfiguration.Instance.GetInstalledLicensePackage().GetLicenseCount(ATProductCode.Collaboration) > 0;
            lock (m_directories)
            {
                return m_directories
                    .Where(g => !licensed && g.Value.Count > 0)
                    .ToDictionary(g => g.Key, g => g.Value.Distinct().ToDictionary(n => n, n => new VDLicenseWarning(n, new ATResourceString("The virtual directory {0} has no license.", n))));
            }
        }
    }
}
