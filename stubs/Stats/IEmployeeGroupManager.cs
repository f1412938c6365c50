// Stand-in for the Atlas server: the statistics module's manager of its statistics groups.
using System.Collections.Generic;

namespace CALBEREL.Atlas.Stats
{
    public interface IEmployeeGroupManager
    {
        /// <summary>A new, empty group with a new GUID (not yet saved).</summary>
        EmployeeGroup GetNewEmployeeGroup();

        EmployeeGroup GetEmployeeGroup(ATGuid a_guid);

        /// <summary>The saved groups by their GUID as text.</summary>
        Dictionary<string, EmployeeGroup> GetEmployeeGroups();

        void Add(EmployeeGroup a_employeeGroup);

        void Update(EmployeeGroup a_employeeGroup);

        void Delete(ATGuid a_guid);

        /// <summary>Checks that every member of the group holds the licence the statistics need; throws if one does not.</summary>
        void CheckEmployeesBeforeSave(EmployeeGroup a_employeeGroup);

        /// <summary>The warning for deleting the persons: the groups they are members of; empty if none.</summary>
        string CheckDeletePersons(ATGuidCollection a_persons);
    }
}
