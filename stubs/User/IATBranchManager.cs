// Stand-in for the Atlas server: the branch manager (the user manager serves it too).
using System.Collections.Generic;
using CALBEREL.Atlas.Container;

namespace CALBEREL.Atlas.User
{
    public interface IATBranchManager
    {
        List<ATBranch> BranchQueryAll(bool a_includeConfigGroups, bool a_includeUserCount, bool a_showInternalBranches);

        /// <summary>The branches the administrator may see (a super administrator all, else those of its list), each with its config groups, by name.</summary>
        List<System.Tuple<ATBranch, List<ATConfigGroup>>> BranchGetTree(ATAdministrator a_administrator, bool a_showInternalBranches);

        ATBranch BranchQuery(ATGuid a_branchGuid, bool a_includeUserCount);

        ATConfigGroup ConfigGroupQuery(ATGuid a_configGroupGuid, bool a_includeSettings, bool a_includeUserCount, bool a_throwIfMissing);

        ATConfigGroup ConfigGroupQuery(ATGuid a_configGroupGuid);

        List<ATConfigGroup> ConfigGroupQueryAll(ATGuid a_branchGuid, bool a_includeSettings, bool a_includeUserCount, bool a_throwIfMissing);

        void QueryAll(ref List<ATBranch> a_branches, ref List<ATConfigGroup> a_configGroups, bool a_includeUserCount);

        ATBranch BranchGetNew(string a_name, string a_description);

        void BranchCreateNew(ATBranch a_branch);

        void BranchUpdate(ATBranch a_branch);

        ATGuid BranchDuplicate(ATGuid a_branchGuid, string a_name, string a_description);

        void BranchDelete(ATGuid a_branchGuid);

        ATConfigGroup ConfigGroupGetNew(ATGuid a_branchGuid);

        void ConfigGroupCreateNew(ATGuid a_branchGuid, ATConfigGroup a_configGroup);

        void ConfigGroupUpdate(ATConfigGroup a_configGroup, ATGuid a_adminGuid, string a_adminName, List<System.Tuple<string, string, string>> a_changes);

        void ConfigGroupUpdateNameAndDescription(ATGuid a_configGroupGuid, string a_name, string a_description);

        void ConfigGroupDelete(ATGuid a_configGroupGuid);

        /// <summary>The config group that uses the template for one of its functions; null when none does.</summary>
        ATConfigGroup ConfigGroupQueryByTemplate(ATGuid a_templateGuid);

        /// <summary>Hands the licences out again from the installed licence package.</summary>
        void LicenseReload();
    }
}
