// Stand-in for the Atlas server: a statistics group: the team leaders who see the statistics of its employees.
using System;

namespace CALBEREL.Atlas.Stats
{
    [Serializable]
    public class EmployeeGroup
    {
        public ATGuid Guid { get; set; } = ATGuid.EmptyGuid();

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>The users whose statistics the team leaders see.</summary>
        public ATGuidCollection Employees { get; set; } = new ATGuidCollection();

        /// <summary>The users who see the statistics of the employees.</summary>
        public ATGuidCollection TeamLeaders { get; set; } = new ATGuidCollection();

        public EmployeeGroup Clone()
        {
            var clone = (EmployeeGroup)MemberwiseClone();
            clone.Guid = new ATGuid(Guid);
            clone.Employees = new ATGuidCollection(Employees ?? new ATGuidCollection());
            clone.TeamLeaders = new ATGuidCollection(TeamLeaders ?? new ATGuidCollection());
            return clone;
        }
    }
}
