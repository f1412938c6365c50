// Stand-in for the Atlas server: the contact-list module's team constants.
namespace CALBEREL.Atlas.ContactList.Team
{
    public static class CLTeamDefines
    {
        /// <summary>Who keeps a team: the administrator (Default); All asks for every team.</summary>
        public enum Provider
        {
            Default = 0,
            All,
        }
    }
}
