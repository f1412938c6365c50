// Stand-in for the Atlas server: the call-center module's configuration manager; it keeps its per-user data in memory.
using System;
using System.Linq;
using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.TeamDesk
{
    [ATHostObject("CCConfigurationManager")]
    public class CCConfigurationManager : ATModuleUserData, ICCConfigurationManager
    {
        public static CCConfigurationManager Instance { get; } = new CCConfigurationManager();

        // TeamDesk groups, keyed by their ID
        private readonly System.Collections.Generic.Dictionary<Guid, CCContainer> m_containers = new System.Collections.Generic.Dictionary<Guid, CCContainer>();

        public void OnUserRemoved(Guid a_userGuid)
        {
            RemoveUserData(a_userGuid);
            lock (m_containers)
            {
                foreach (CCContainer container in m_containers.Values)
                {
                    container.Users.RemoveAll(u => u.ID == a_userGuid);
                }
            }
        }

        /// <summary>The TeamDesk groups with their members, as copies.</summary>
        public System.Collections.Generic.List<CCContainer> GetContainers2()
        {
            lock (m_containers)
            {
                return m_containers.Values.Select(c => c.Clone()).ToList();
            }
        }

        public System.Collections.Generic.List<CCConfigurationContainerBase> GetContainers()
        {
            return GetContainers2()
                .OrderBy(c => c.Name, StringComparer.CurrentCultureIgnoreCase)
                .Select(c => new CCConfigurationContainerBase
                {
                    ID = c.ID,
                    Name = c.Name,
                    Description = c.Description,
                    DataProtectionLevel = c.DataProtectionLevel,
                    IsActiveCallCenter = c.IsActiveCallCenter,
                    IsActiveAnalytics = c.IsActiveAnalytics,
                    IsDirectCallsEnabled = c.IsDirectCallsEnabled,
                })
                .ToList();
        }
    }
}
