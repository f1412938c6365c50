// Stand-in for the Atlas server: the virtual directory module's configuration.
using System.Collections.Generic;

namespace CALBEREL.Atlas.VDir
{
    public interface IVDConfig
    {
        /// <summary>Config group GUID to (virtual directory name to its licence warning).</summary>
        Dictionary<ATGuid, Dictionary<string, VDLicenseWarning>> GetLicenseWarning();
    }
}
