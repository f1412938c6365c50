// Stand-in for the Atlas server: the contact-list module's team constants.
namespace CALBEREL.Atlas.ContactList.Team
{
    public static class CLTeamDefines
    {
        /// <summary>Who keeps a team: the administrator (Default) or the server itself (Internal); All asks for both.</summary>
        public enum Provider
        {
            Default = 0,
            Internal,
            All,
        }
    }
}
