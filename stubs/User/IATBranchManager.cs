// Stand-in for the Atlas server: the branch manager (the user manager serves it too).
using System.Collections.Generic;

namespace CALBEREL.Atlas.User
{
    public interface IATBranchManager
    {
        List<ATBranch> BranchQueryAll(bool a_includeConfigGroups, bool a_includeUserCount, bool a_showInternalBranches);
    }
}
