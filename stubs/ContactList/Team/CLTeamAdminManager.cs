// Stand-in for the Atlas server: the contact-list module's team administration. The teams are kept
// in memory, one process one server; warnings are worked out from the directory as it is now.
using System;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Resource;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Container;

namespace CALBEREL.Atlas.ContactList.Team
{
    [ATHostObject(ObjectName)]
    public class CLTeamAdminManager : ICLTeamAdminManager
    {
        public const string ObjectName = "CLTeamAdminManager";

        private readonly Dictionary<Guid, CLTeamContainerSerial> m_teams = new Dictionary<Guid, CLTeamContainerSerial>();

        public static CLTeamAdminManager Instance { get; } = new CLTeamAdminManager();

        private CLTeamAdminManager()
        {
        }

        public int GetMaximumUserCountPerView()
        {
            return ATAppSettings.GetInt("ContactList.MaximumUserCountPerView", 250);
        }

        public List<ATUserRelationshipType> GetRelationshipTypes(CLTeamType a_teamType)
        {
            switch (a_teamType)
            {
                case CLTeamType.MonitoringGroup:
                    return new List<ATUserRelationshipType> { ATUserRelationshipType.Supervisor, ATUserRelationshipType.Colleague, ATUserRelationshipType.TeamMember };
                default:
                    return new List<ATUserRelationshipType> { ATUserRelationshipType.Colleague, ATUserRelationshipType.TeamMember, ATUserRelationshipType.Assistant };
            }
        }

        public CLTeamContainerSerial CreateNewTeam(CLTeamType a_teamType)
        {
            return new CLTeamContainerSerial
            {
                ObjectGuid = ATGuid.NewGuid(),
                Name = string.Empty,
                Description = string.Empty,
                TeamType = a_teamType,
                ViewOption = true,
                RoleFirst = a_teamType == CLTeamType.MonitoringGroup ? ATUserRelationshipType.Supervisor : ATUserRelationshipType.Colleague,
                RoleSecond = ATUserRelationshipType.TeamMember,
            };
        }

        public void SaveOrUpdate(CLTeamContainerSerial a_team)
        {
            if (a_team == null)
            {
                throw new ArgumentNullException(nameof(a_team));
            }

            if (string.IsNullOrWhiteSpace(a_team.Name))
            {
                throw new ArgumentException("The group needs a name.");
            }

            List<ATUserRelationshipType> allowed = GetRelationshipTypes(a_team.TeamType);
            if (!allowed.Contains(a_team.RoleFirst) || !allowed.Contains(a_team.RoleSecond))
            {
                throw new ArgumentException(string.Format("A {0} allows only the relationships {1}.", a_team.TeamType, string.Join(", ", allowed)));
            }

            if (a_team.ObjectGuid == null || a_team.ObjectGuid.IsEmptyGuid)
            {
                a_team.ObjectGuid = ATGuid.NewGuid();
            }

            lock (m_teams)
            {
                m_teams[a_team.ObjectGuid.Guid] = a_team.Clone();
            }
        }

        public CLTeamContainerSerial GetTeam(Guid a_teamGuid)
        {
            lock (m_teams)
            {
                CLTeamContainerSerial team;
                return m_teams.TryGetValue(a_teamGuid, out team) ? team.Clone() : null;
            }
        }

        public void RemoveTeam(Guid a_teamGuid, ATCLUpdatePriority a_priority)
        {
            lock (m_teams)
            {
                if (!m_teams.Remove(a_teamGuid))
                {
                    throw new ArgumentException(string.Format("The group '{0}' does not exist.", a_teamGuid));
                }
            }
        }

        public List<CLTeamContainerInfoSerial> GetAllTeams(CLTeamDefines.Provider a_provider)
        {
            Dictionary<Guid, ATResourceString> warnings = GetTeamWarnings();
            return Teams()
                .Where(t => a_provider == CLTeamDefines.Provider.All || t.Provider == a_provider)
                .OrderBy(t => t.Name, StringComparer.CurrentCultureIgnoreCase)
                .Select(t => new CLTeamContainerInfoSerial
                {
                    ObjectGuid = new ATGuid(t.ObjectGuid),
                    Name = t.Name,
                    Description = t.Description,
                    TeamType = t.TeamType,
                    CurrentWarning = warnings.ContainsKey(t.ObjectGuid.Guid) ? warnings[t.ObjectGuid.Guid] : null,
                })
                .ToList();
        }

        /// <summary>Teams naming members or observers that are gone, or showing more users than allowed.</summary>
        public Dictionary<Guid, ATResourceString> GetTeamWarnings()
        {
            var result = new Dictionary<Guid, ATResourceString>();
            int maximum = GetMaximumUserCountPerView();
            foreach (CLTeamContainerSerial team in Teams())
            {
                int missing = team.InViewGroup.Concat(team.ObserverGroup).Count(g => !ATDirectoryServices.ObjectExists(g));
                int shown = team.InViewGroup.Sum(g => UserCount(g));
                if (missing > 0)
                {
                    result[team.ObjectGuid.Guid] = new ATResourceString("The group \"{0}\" names {1} members or observers that no longer exist.", team.Name, missing);
                }
                else if (shown > maximum)
                {
                    result[team.ObjectGuid.Guid] = new ATResourceString("The group \"{0}\" shows {1} users, more than the {2} allowed.", team.Name, shown, maximum);
                }
            }

            return result;
        }

        private List<CLTeamContainerSerial> Teams()
        {
            lock (m_teams)
            {
                return m_teams.Values.Select(t => t.Clone()).ToList();
            }
        }

        /// <summary>A user counts one, a config group or branch the users in it.</summary>
        private static int UserCount(ATGuid a_member)
        {
            ATDirectoryObject entry = ATDirectoryServices.FindObject(a_member);
            if (entry == null)
            {
                return 0;
            }

            if (entry.IsOfClass(ATUserManager.ObjectClass))
            {
                return 1;
            }

            ATConfigGroup group = ATUserManager.Instance.ConfigGroupQuery(a_member, false, true, false);
            return group == null ? 0 : group.UserCount;
        }
    }
}
