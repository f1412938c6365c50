// Stand-in for the Atlas server: a licence contingent configuration: per branch, the licences of each product it gets.
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.License
{
    [Serializable]
    public class ATLicenseContingent
    {
        public ATLicenseContingent(Dictionary<ATGuid, Dictionary<int, int>> a_contingents, SortedList<ATGuid, string> a_branchLicenseTimestamps)
        {
            Contingents = new Dictionary<ATGuid, Dictionary<int, int>>();
            if (a_contingents != null)
            {
                foreach (KeyValuePair<ATGuid, Dictionary<int, int>> branch in a_contingents)
                {
                    Contingents[branch.Key] = new Dictionary<int, int>(branch.Value ?? new Dictionary<int, int>());
                }
            }
        }

        /// <summary>Branch GUID to (product code to configured licence count).</summary>
        public Dictionary<ATGuid, Dictionary<int, int>> Contingents { get; private set; }
    }
}
