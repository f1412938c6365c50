// Stand-in for the Atlas server: the state of the licence contingents, worked out from the
// installed package and the configured contingents. A branch gets no more licences than the
// package holds (none, on the stand-in's server), and each of its users waits for a licence.
using System;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.License
{
    public class ATLicenseContingentInfo : IATLicenseContingentInfo
    {
        private readonly Dictionary<ATGuid, Dictionary<int, int>> m_contingents;

        public ATLicenseContingentInfo(ATLicensePackage a_package, ATLicenseContingent a_contingent)
        {
            ValidProductCountFromLicensePackage = ATProductCode.GetBranchCodes().ToDictionary(c => c, c => a_package.GetLicenseCount(c));
            m_contingents = a_contingent == null ? new Dictionary<ATGuid, Dictionary<int, int>>() : a_contingent.Contingents;

            // every branch, also one without a configured contingent
            Info = new Dictionary<ATGuid, Dictionary<int, ATLicenseContingentInfoEntry>>();
            foreach (ATGuid branchGuid in ATUserManager.Instance.BranchQueryAll(false, false, true).Select(b => b.ObjectGuid))
            {
                Dictionary<int, int> contingent = m_contingents.ContainsKey(branchGuid) ? m_contingents[branchGuid] : new Dictionary<int, int>();
                int userCount = ATDirectoryServices.GetChildObjects(branchGuid, null, new[] { ATUserManager.ObjectClass }, true).Count();

                var entries = new Dictionary<int, ATLicenseContingentInfoEntry>();
                foreach (int code in ValidProductCountFromLicensePackage.Keys)
                {
                    int configured = contingent.ContainsKey(code) ? contingent[code] : 0;
                    int real = Math.Min(configured, ValidProductCountFromLicensePackage[code]);
                    int used = code == ATProductCode.Collaboration ? Math.Min(real, userCount) : 0;
                    int waiting = code == ATProductCode.Collaboration ? userCount - used : 0;
                    entries.Add(code, new ATLicenseContingentInfoEntry(configured, real, used, real - used, waiting,
                        configured <= real ? ATLicenseContingentInfoProductState.OK : ATLicenseContingentInfoProductState.NOK_CONTINGENT_EXCEEDED));
                }

                Info.Add(branchGuid, entries);
            }
        }

        public Dictionary<int, int> ValidProductCountFromLicensePackage { get; private set; }

        public Dictionary<ATGuid, Dictionary<int, ATLicenseContingentInfoEntry>> Info { get; private set; }

        public Dictionary<int, int> GetProductContingentCountFromAllBranches()
        {
            return ValidProductCountFromLicensePackage.Keys.ToDictionary(c => c, c => m_contingents.Values.Sum(b => b.ContainsKey(c) ? b[c] : 0));
        }

        public Dictionary<ATGuid, ATLicenseContingentInfoProductState> GetBranchProductStates()
        {
            return Info.ToDictionary(b => b.Key, b => b.Value.Values.All(e => e.ProductState == ATLicenseContingentInfoProductState.OK)
                ? ATLicenseContingentInfoProductState.OK
                : ATLicenseContingentInfoProductState.NOK_CONTINGENT_EXCEEDED);
        }
    }
}
