// Stand-in for the Atlas server: a branch, with the config group that is its default.
using System;

namespace CALBEREL.Atlas.User
{
    [Serializable]
    public class ATBranch : ATConfigGroup
    {
        public ATGuid GuidConfigGroupDefault { get; set; } = ATGuid.EmptyGuid();

        public bool IsInternal { get; set; }
    }
}
