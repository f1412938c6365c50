// Stand-in for the Atlas server: the UMS module's user manager that the configuration module notifies.
using System;

namespace CALBEREL.Atlas.UMS
{
    public interface IUMSUserManager
    {
        void UserRemoved(ATGuid a_userGuid);
    }
}
