// Stand-in for the Atlas server: the password-complexity template of a config group.
using System;

namespace CALBEREL.Atlas.User
{
    [Serializable]
    public class ATUserPasswordComplexityTemplate
    {
        public ATGuid Guid { get; set; } = ATGuid.EmptyGuid();

        public string Name { get; set; }

        public string Description { get; set; }

        public ATGuid GuidTemplateContainer { get; set; } = ATGuid.EmptyGuid();

        public ATUserPasswordComplexity Complexity { get; set; } = ATUserPasswordComplexity.None;
    }
}
