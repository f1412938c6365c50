// Stand-in for the Atlas server: the state of the licence contingents.
using System.Collections.Generic;

namespace CALBEREL.Atlas.License
{
    public interface IATLicenseContingentInfo
    {
        /// <summary>Product code to the number of licences the licence package holds.</summary>
        Dictionary<int, int> ValidProductCountFromLicensePackage { get; }

        /// <summary>Branch GUID to (product code to the branch's counts).</summary>
        Dictionary<ATGuid, Dictionary<int, ATLicenseContingentInfoEntry>> Info { get; }

        /// <summary>Product code to the licences configured over all branches.</summary>
        Dictionary<int, int> GetProductContingentCountFromAllBranches();

        /// <summary>Branch GUID to the state of its products taken together.</summary>
        Dictionary<ATGuid, ATLicenseContingentInfoProductState> GetBranchProductStates();
    }
}
