// Stand-in for the Atlas server: a branch, with the config group that is its default.
using System;

namespace CALBEREL.Atlas.Container
{
    /// <summary>
    /// A branch. Its Functions are the functions the branch blocks for all its config groups.
    /// </summary>
    [Serializable]
    public class ATBranch : ATConfigGroup
    {
        public ATGuid GuidConfigGroupDefault { get; set; } = ATGuid.EmptyGuid();

        public bool IsInternal { get; set; }

        /// <summary>When the licences were last handed out again (the user manager's LicenseReload), as text.</summary>
        public string LicenseTimestamp { get; set; } = string.Empty;
    }
}
