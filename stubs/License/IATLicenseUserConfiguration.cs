// Stand-in for the Atlas server: the licences of the users.
using System.Collections.Generic;

namespace CALBEREL.Atlas.License
{
    public interface IATLicenseUserConfiguration
    {
        /// <summary>The products the user needs a licence of (product code), each with whether the user holds it (COMPLETE) or waits for it.</summary>
        Dictionary<int, ATLicenseContingentInfoProductState> GetLicenseProblemsFromUser(ATGuid a_branchGuid, ATGuid a_userGuid);
    }
}
