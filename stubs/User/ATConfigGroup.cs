// Stand-in for the Atlas server: a config group of a branch.
using System;

namespace CALBEREL.Atlas.User
{
    [Serializable]
    public class ATConfigGroup
    {
        public ATGuid ObjectGuid { get; set; } = ATGuid.EmptyGuid();

        public ATGuid ParentObjectGuid { get; set; } = ATGuid.EmptyGuid();

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>The branch the config group belongs to.</summary>
        public ATGuid GuidBranch { get; set; } = ATGuid.EmptyGuid();

        public virtual ATConfigGroup Clone()
        {
            return (ATConfigGroup)MemberwiseClone();
        }
    }
}
