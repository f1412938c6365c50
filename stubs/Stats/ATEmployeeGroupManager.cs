// Stand-in for the Atlas server: the statistics module's statistics groups, kept in memory.
// A member of a group needs a licence for the statistics; the stand-in's server holds none, so
// a group with members does not pass the licence check.
using System;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.License;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.Stats
{
    [ATHostObject("EmployeeGroupManager")]
    public class ATEmployeeGroupManager : IEmployeeGroupManager
    {
        public static ATEmployeeGroupManager Instance { get; } = new ATEmployeeGroupManager();

        private readonly Dictionary<ATGuid, EmployeeGroup> m_groups = new Dictionary<ATGuid, EmployeeGroup>();

        private ATEmployeeGroupManager()
        {
        }

        public EmployeeGroup GetNewEmployeeGroup()
        {
            return new EmployeeGroup { Guid = ATGuid.NewGuid(), Name = string.Empty, Description = string.Empty };
        }

        /// <summary>A copy of the group; an exception if there is none with the GUID.</summary>
        public EmployeeGroup GetEmployeeGroup(ATGuid a_guid)
        {
            lock (m_groups)
            {
                return Find(a_guid).Clone();
            }
        }

        public Dictionary<string, EmployeeGroup> GetEmployeeGroups()
        {
            lock (m_groups)
            {
                return m_groups.Values.ToDictionary(g => g.Guid.ToString(), g => g.Clone());
            }
        }

        public void Add(EmployeeGroup a_employeeGroup)
        {
            lock (m_groups)
            {
                if (a_employeeGroup.Guid == null || a_employeeGroup.Guid.IsEmptyGuid)
                {
                    a_employeeGroup.Guid = ATGuid.NewGuid();
                }

                if (m_groups.ContainsKey(a_employeeGroup.Guid))
                {
                    throw new ATException(string.Format("The statistics group {0} exists already.", a_employeeGroup.Guid));
                }

                CheckName(a_employeeGroup);
                m_groups.Add(new ATGuid(a_employeeGroup.Guid), a_employeeGroup.Clone());
            }
        }

        public void Update(EmployeeGroup a_employeeGroup)
        {
            lock (m_groups)
            {
                Find(a_employeeGroup.Guid);
                CheckName(a_employeeGroup);
                m_groups[a_employeeGroup.Guid] = a_employeeGroup.Clone();
            }
        }

        public void Delete(ATGuid a_guid)
        {
            lock (m_groups)
            {
                Find(a_guid);
                m_groups.Remove(a_guid);
            }
        }

        public void CheckEmployeesBeforeSave(EmployeeGroup a_employeeGroup)
        {
            if (ATLicenseConfiguration.Instance.GetInstalledLicensePackage().GetLicenseCount(ATProductCode.Collaboration) > 0)
            {
                return;
            }

            List<string> unlicensed = (a_employeeGroup.TeamLeaders ?? new ATGuidCollection())
                .Concat(a_employeeGroup.Employees ?? new ATGuidCollection())
                .Distinct()
                .Select(UserName)
                .ToList();
            if (unlicensed.Count > 0)
            {
                throw new ATException(string.Format("These users have no license for the statistics: {0}.", string.Join(", ", unlicensed)));
            }
        }

        public string CheckDeletePersons(ATGuidCollection a_persons)
        {
            lock (m_groups)
            {
                List<string> groups = m_groups.Values
                    .Where(g => (a_persons ?? new ATGuidCollection()).Any(p => g.Employees.Contains(p) || g.TeamLeaders.Contains(p)))
                    .Select(g => g.Name)
                    .OrderBy(n => n)
                    .ToList();
                return groups.Count == 0
                    ? string.Empty
                    : string.Format("The users are members of the statistics groups {0}.", string.Join(", ", groups));
            }
        }

        private EmployeeGroup Find(ATGuid a_guid)
        {
            EmployeeGroup group;
            if (a_guid == null || !m_groups.TryGetValue(a_guid, out group))
            {
                throw new ATException(string.Format("The statistics group {0} does not exist.", a_guid));
            }

            return group;
        }

        private void CheckName(EmployeeGroup a_employeeGroup)
        {
            if (string.IsNullOrWhiteSpace(a_employeeGroup.Name))
            {
                throw new ATException("A statistics group needs a name.");
            }

            if (m_groups.Values.Any(g => !g.Guid.Equals(a_employeeGroup.Guid) && string.Equals(g.Name.Trim(), a_employeeGroup.Name.Trim(), StringComparison.OrdinalIgnoreCase)))
            {
                throw new ATException(string.Format("A statistics group named \"{0}\" exists already.", a_employeeGroup.Name.Trim()));
            }
        }

        private static string UserName(ATGuid a_userGuid)
        {
            ATDirectoryObject entry = ATDirectoryServices.FindObject(a_userGuid);
            ATUserSerial user = entry == null ? null : entry.Data as ATUserSerial;
            return user == null ? a_userGuid.ToString() : user.AccountName;
        }
    }
}
