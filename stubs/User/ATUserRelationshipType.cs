// Stand-in for the Atlas server: how one user stands to another in the contact list.
namespace CALBEREL.Atlas.User
{
    public enum ATUserRelationshipType
    {
        None = 0,
        Colleague,
        TeamMember,
        Assistant,
        Supervisor,
        External,
    }
}
