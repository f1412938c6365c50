// Stand-in for the Atlas server: the contact-list module's administration of teams.
using System;
using System.Collections.Generic;
using CALBEREL.Atlas.Resource;
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.ContactList.Team
{
    public interface ICLTeamAdminManager
    {
        /// <summary>How many users a team may show to one user.</summary>
        int GetMaximumUserCountPerView();

        /// <summary>The relationship types a team of the type may use.</summary>
        List<ATUserRelationshipType> GetRelationshipTypes(CLTeamType a_teamType);

        /// <summary>A new team with its defaults; it is kept once it is saved.</summary>
        CLTeamContainerSerial CreateNewTeam(CLTeamType a_teamType);

        void SaveOrUpdate(CLTeamContainerSerial a_team);

        /// <summary>The team, null when there is none with the GUID.</summary>
        CLTeamContainerSerial GetTeam(Guid a_teamGuid);

        void RemoveTeam(Guid a_teamGuid, ATCLUpdatePriority a_priority);

        List<CLTeamContainerInfoSerial> GetAllTeams(CLTeamDefines.Provider a_provider);

        /// <summary>The teams with something wrong, with what is wrong.</summary>
        Dictionary<Guid, ATResourceString> GetTeamWarnings();
    }
}
