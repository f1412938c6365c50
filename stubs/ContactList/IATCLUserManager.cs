// Stand-in for the Atlas server: the contact-list module's user manager that the configuration module notifies.
using System;

namespace CALBEREL.Atlas.ContactList
{
    public interface IATCLUserManager
    {
        void UserRemoved(ATGuid a_userGuid);

        void UserMoved(ATGuid a_userGuid);

        /// <summary>Reloads (a_reload) and/or repairs (a_repair) the users' contact lists; a_done gets the users done.</summary>
        void RepairUserContactList(System.Collections.Generic.List<ATGuid> a_userGuids, bool a_reload, bool a_repair, Action<System.Collections.Generic.IEnumerable<ATGuid>> a_done);
    }
}
