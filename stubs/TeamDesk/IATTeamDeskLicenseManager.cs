// Stand-in for the Atlas server: the call-center module's licence manager.
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.TeamDesk
{
    public interface IATTeamDeskLicenseManager
    {
        /// <summary>Hands the call-center licences out again from the installed licence package.</summary>
        void ReloadLicense();

        /// <summary>Per licence kind, the number of call-center users that need a licence and have none.</summary>
        Dictionary<TeamDeskUserLicenseInfoEnum, int> GetMissingTeamDeskLicenseCount();

        /// <summary>Per licence kind (monitoring, recipients, recording), the number of the group's members that need a licence and have none; null when there is no such group.</summary>
        Dictionary<TeamDeskUserLicenseInfoEnum, int> GetMissingTeamDeskLicenseCountOfContainer(Guid a_containerId);
    }
}
