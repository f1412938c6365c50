// Stand-in for the Atlas server: the health manager. Its warnings are worked out, at each call,
// from the stand-in's state: the licence server, the e-mail gateway's ports and the federation module.
using System;
using System.Collections.Generic;
using CALBEREL.Atlas.Federation;
using CALBEREL.Atlas.License;
using CALBEREL.Atlas.MessageStore;

namespace CALBEREL.Atlas.HealthManagement
{
    public class ATHealthManager : IATHealthManager
    {
        public static ATHealthManager Instance { get; } = new ATHealthManager();

        private ATHealthManager()
        {
        }

        public List<string> GetWarnings()
        {
            var warnings = new List<string>();

            ATLicensePackage package = ATLicenseConfiguration.Instance.GetInstalledLicensePackage();
            if (package == null || package.GetAllLicenses().Count == 0)
            {
                warnings.Add(package == null ? "No license package is installed on this server." : package.InfoTextEN);
            }

            try
            {
                MessageStoreSettingsManager.Instance.CheckConfiguredPortsUsedByMailServer();
            }
            catch (Exception e)
            {
                warnings.Add("E-mail gateway: " + e.Message);
            }

            Tuple<int, string, List<string>> federation = FederationSettingsManager.Instance.State;
            if (federation.Item1 == FederationSettingsManager.StateError)
            {
                warnings.Add("Federation: " + string.Join(" ", federation.Item3));
            }

            return warnings;
        }
    }
}
