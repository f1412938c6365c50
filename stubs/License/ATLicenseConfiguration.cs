// Stand-in for the Atlas server: the licence server. It holds no valid licence: its installed
// package is empty, it has no software assurance, and every user waits for a licence.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Container;

namespace CALBEREL.Atlas.License
{
    [ATHostObject("LicenseConfiguration")]
    public class ATLicenseConfiguration : IATLicenseConfiguration2
    {
        public static ATLicenseConfiguration Instance { get; } = new ATLicenseConfiguration();

        private readonly string m_hardwareId;

        private readonly ATLicensePackage m_installedPackage;

        private ATLicenseConfiguration()
        {
            m_hardwareId = BuildHardwareId(Environment.MachineName);
            m_installedPackage = ATLicensePackage.CreateEmpty(m_hardwareId);
        }

        public ATLicensePackage GetInstalledLicensePackage()
        {
            return m_installedPackage;
        }

        public ATSoftwareAssuranceInfo GetSoftwareAssuranceDate()
        {
            return m_installedPackage.SoftwareAssurance;
        }

        /// <summary>
        /// A user needs a licence of the package to work; the package holds none, so every config
        /// group that holds a user has users waiting for a licence.
        /// </summary>
        public IEnumerable<ATGuid> GetConfigGroupIdsWithLicenseErrors()
        {
            return ATDirectoryServices.GetChildObjects(ATDirectoryServices.ContainerRootGuid, null, new[] { ATUserManager.ObjectClass }, true)
                .Select(o => o.ParentObjectGuid)
                .Where(g => g != null && !g.IsEmptyGuid && m_installedPackage.GetLicenseCount(ATProductCode.Collaboration) == 0)
                .Distinct()
                .Where(IsConfigGroup)
                .ToList();
        }

        public string GetHardwareId()
        {
            return m_hardwareId;
        }

        private static bool IsConfigGroup(ATGuid a_guid)
        {
            ATDirectoryObject entry = ATDirectoryServices.FindObject(a_guid);
            return entry != null && entry.Data is ATConfigGroup && !(entry.Data is ATBranch);
        }

        private static string BuildHardwareId(string a_machineName)
        {
            using (SHA1 sha = SHA1.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(a_machineName ?? string.Empty));
                return string.Join("-", Enumerable.Range(0, 4).Select(i => BitConverter.ToString(hash, i * 2, 2).Replace("-", string.Empty)));
            }
        }
    }
}
