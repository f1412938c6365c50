// Stand-in for the Atlas server: the licences of the users. A user needs a Collaboration licence
// and a licence of each further product its branch's contingent holds; it holds one when the
// installed package has licences of the product (on the stand-in's server it has none).
using System.Collections.Generic;
using System.Linq;

namespace CALBEREL.Atlas.License
{
    public class ATLicenseUserConfiguration : IATLicenseUserConfiguration
    {
        public static ATLicenseUserConfiguration Instance { get; } = new ATLicenseUserConfiguration();

        private ATLicenseUserConfiguration()
        {
        }

        public Dictionary<int, ATLicenseContingentInfoProductState> GetLicenseProblemsFromUser(ATGuid a_branchGuid, ATGuid a_userGuid)
        {
            var needed = new SortedSet<int> { ATProductCode.Collaboration };
            Dictionary<ATGuid, Dictionary<int, ATLicenseContingentInfoEntry>> info = ATLicenseContingentConfiguration.Instance.GetContingentInfo().Info;
            Dictionary<int, ATLicenseContingentInfoEntry> branch;
            if (a_branchGuid != null && info.TryGetValue(a_branchGuid, out branch))
            {
                foreach (KeyValuePair<int, ATLicenseContingentInfoEntry> entry in branch.Where(e => ATProductCode.IsUserProduct(e.Key) && e.Value.ConfiguredLicenseCount > 0))
                {
                    needed.Add(entry.Key);
                }
            }

            ATLicensePackage package = ATLicenseConfiguration.Instance.GetInstalledLicensePackage();
            return needed.ToDictionary(c => c, c => package.GetLicenseCount(c) > 0 ? ATLicenseContingentInfoProductState.COMPLETE : ATLicenseContingentInfoProductState.NOK_CONTINGENT_EXCEEDED);
        }
    }
}
