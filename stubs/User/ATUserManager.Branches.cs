// Stand-in for the Atlas server: the user manager's branch and config-group part; branches
// live in the directory (object class "calberelAtlasBranch").
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.Directory;

namespace CALBEREL.Atlas.User
{
    public partial class ATUserManager : IATBranchManager
    {
        public const string ObjectClassBranch = "calberelAtlasBranch";

        public static readonly ATGuid ContainerBranchesGuid = new ATGuid("00000000-0000-0000-0000-000000000201");

        public List<ATBranch> BranchQueryAll(bool a_includeConfigGroups, bool a_includeUserCount, bool a_showInternalBranches)
        {
            return ATDirectoryServices.GetChildObjects(ContainerBranchesGuid, null, new[] { ObjectClassBranch }, false)
                .Select(o => (ATBranch)((ATBranch)o.Data).Clone())
                .Where(b => a_showInternalBranches || !b.IsInternal)
                .ToList();
        }
    }
}
