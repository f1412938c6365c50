// Stand-in for the Atlas server: the call-center module's licence manager. Every user the
// call-center configuration holds is an agent and needs an agent and a Collaboration licence, a
// member of a group with analytics a Visualization licence; the licences come from the installed
// package, which on the stand-in's server holds none.
using System;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.License;
using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.TeamDesk
{
    [ATHostObject(ATLoaderServices.ObjectNameTeamDeskLicenseManager)]
    public class ATTeamDeskLicenseManager : IATTeamDeskLicenseManager
    {
        public static ATTeamDeskLicenseManager Instance { get; } = new ATTeamDeskLicenseManager();

        private readonly object m_lock = new object();

        /// <summary>The agents that hold an agent licence.</summary>
        private HashSet<Guid> m_licensedAgents = new HashSet<Guid>();

        private ATTeamDeskLicenseManager()
        {
        }

        public void ReloadLicense()
        {
            int licenseCount = ATLicenseConfiguration.Instance.GetInstalledLicensePackage().GetLicenseCount(ATProductCode.CallCenterAgent);
            lock (m_lock)
            {
                m_licensedAgents = new HashSet<Guid>(CCConfigurationManager.Instance.GetUserGuids().OrderBy(g => g).Take(licenseCount));
            }
        }

        /// <summary>Each member of the group needs the group's licences; only the licensed agents hold them.</summary>
        public Dictionary<TeamDeskUserLicenseInfoEnum, int> GetMissingTeamDeskLicenseCountOfContainer(Guid a_containerId)
        {
            CCContainer container = CCConfigurationManager.Instance.GetContainers2().FirstOrDefault(c => c.ID == a_containerId);
            if (container == null)
            {
                return null;
            }

            int missing;
            lock (m_lock)
            {
                missing = container.Users.Count(u => !m_licensedAgents.Contains(u.ID));
            }

            return new Dictionary<TeamDeskUserLicenseInfoEnum, int>
            {
                { TeamDeskUserLicenseInfoEnum.Monitoring, missing },
                { TeamDeskUserLicenseInfoEnum.Recipients, missing },
                { TeamDeskUserLicenseInfoEnum.Recording, missing },
            };
        }

        public Dictionary<TeamDeskUserLicenseInfoEnum, int> GetMissingTeamDeskLicenseCount()
        {
            List<Guid> agents = CCConfigurationManager.Instance.GetUserGuids();
            int analysts = CCConfigurationManager.Instance.GetContainers2().Where(c => c.IsActiveAnalytics).SelectMany(c => c.Users).Select(u => u.ID).Distinct().Count();
            ATLicensePackage package = ATLicenseConfiguration.Instance.GetInstalledLicensePackage();
            lock (m_lock)
            {
                return new Dictionary<TeamDeskUserLicenseInfoEnum, int>
                {
                    { TeamDeskUserLicenseInfoEnum.CallCenterAgent, agents.Count(a => !m_licensedAgents.Contains(a)) },
                    { TeamDeskUserLicenseInfoEnum.Collaboration, Math.Max(0, agents.Count - package.GetLicenseCount(ATProductCode.Collaboration)) },
                    { TeamDeskUserLicenseInfoEnum.Visualization, Math.Max(0, analysts - package.GetLicenseCount(ATProductCode.Visualization)) },
                };
            }
        }
    }
}
