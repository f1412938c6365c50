// Stand-in for the Atlas server: the user manager's licence part. Reloading the licences hands
// the single licences out again from the installed package (none, on the stand-in's server)
// and stamps the branches with the time of the reload.
using System;
using System.Globalization;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.License;
using CALBEREL.Atlas.Container;

namespace CALBEREL.Atlas.User
{
    public partial class ATUserManager
    {
        public void LicenseReload()
        {
            ATLicenseServices.ReloadLicenses();

            string timestamp = DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture);
            foreach (ATDirectoryObject entry in ATDirectoryServices.GetChildObjects(ContainerBranchesGuid, null, new[] { ObjectClassBranch }, false))
            {
                ATBranch branch = entry.Data as ATBranch;
                if (branch != null)
                {
                    branch.LicenseTimestamp = timestamp;
                }
            }
        }
    }
}
