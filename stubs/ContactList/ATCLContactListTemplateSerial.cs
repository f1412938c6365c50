// Stand-in for the Atlas server: the contact-list template of a config group (default relationships).
using System;
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.ContactList
{
    [Serializable]
    public class ATCLContactListTemplateSerial
    {
        public ATGuid Guid { get; set; } = ATGuid.EmptyGuid();

        public string Name { get; set; }

        public string Description { get; set; }

        public ATGuid GuidTemplateContainer { get; set; } = ATGuid.EmptyGuid();

        public bool AllowDefaultRelationship { get; set; }

        public ATUserRelationshipType DefaultRelationshipForExternal { get; set; }

        public ATUserRelationshipType DefaultRelationshipForOtherBranches { get; set; }

        public ATUserRelationshipType DefaultRelationshipForOwnBranch { get; set; }

        public ATUserRelationshipMode DefaultRelationshipMode { get; set; }
    }
}
