// Stand-in for the Atlas server: the licence server's configuration interface.
using System.Collections.Generic;

namespace CALBEREL.Atlas.License
{
    public interface IATLicenseConfiguration2
    {
        ATLicensePackage GetInstalledLicensePackage();

        /// <summary>The software assurance of the installed package, null if it holds none.</summary>
        ATSoftwareAssuranceInfo GetSoftwareAssuranceDate();

        /// <summary>The config groups that hold users who wait for a licence.</summary>
        IEnumerable<ATGuid> GetConfigGroupIdsWithLicenseErrors();

        /// <summary>The id of this server's hardware that a licence package is bound to.</summary>
        string GetHardwareId();
    }
}
