// Stand-in for the Atlas server: a contact-list team (workgroup or monitoring group) as the team
// manager reads and writes it. Members and observers are users, config groups or branches' default
// config groups, by GUID.
using System;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.ContactList.Team
{
    [Serializable]
    public class CLTeamContainerSerial
    {
        public ATGuid ObjectGuid { get; set; } = ATGuid.EmptyGuid();

        public string Name { get; set; }

        public string Description { get; set; }

        public CLTeamType TeamType { get; set; }

        public CLTeamDefines.Provider Provider { get; set; } = CLTeamDefines.Provider.Default;

        /// <summary>The group is shown in the contact list (of the members, or of the observers).</summary>
        public bool ViewOption { get; set; }

        public List<ATGuid> InViewGroup { get; set; } = new List<ATGuid>();

        public List<ATGuid> ObserverGroup { get; set; } = new List<ATGuid>();

        /// <summary>How the observers stand to the members.</summary>
        public ATUserRelationshipType RoleFirst { get; set; }

        /// <summary>How the members stand to each other.</summary>
        public ATUserRelationshipType RoleSecond { get; set; }

        public CLTeamContainerSerial Clone()
        {
            var clone = (CLTeamContainerSerial)MemberwiseClone();
            clone.ObjectGuid = new ATGuid(ObjectGuid);
            clone.InViewGroup = (InViewGroup ?? new List<ATGuid>()).Select(g => new ATGuid(g)).ToList();
            clone.ObserverGroup = (ObserverGroup ?? new List<ATGuid>()).Select(g => new ATGuid(g)).ToList();
            return clone;
        }
    }
}
