// Stand-in for the Atlas server: the kinds of contact-list teams.
namespace CALBEREL.Atlas.ContactList.Team
{
    public enum CLTeamType
    {
        /// <summary>The members see each other.</summary>
        Workgroup = 1,
        /// <summary>Observers watch the members.</summary>
        MonitoringGroup = 2,
    }
}
