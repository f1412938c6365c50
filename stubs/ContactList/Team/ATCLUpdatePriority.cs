// Stand-in for the Atlas server: how urgently the contact-list module passes a change on to the clients.
namespace CALBEREL.Atlas.ContactList.Team
{
    public enum ATCLUpdatePriority
    {
        Low = 0,
        Normal,
    }
}
