// Stand-in for the Atlas server: the contact-list module's user manager that the configuration module notifies.
using System;

namespace CALBEREL.Atlas.ContactList
{
    public interface IATCLUserManager
    {
        void UserRemoved(ATGuid a_userGuid);
    }
}
