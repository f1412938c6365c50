/*
 * Returns, as a new ArrayList, the serialized users from the input collection who can log in by
 * password but whose password fails the user manager's complexity check.
 */
using System.Collections;
using CALBEREL.Atlas.Config.Base;

namespace CALBEREL.Atlas.Config.ExtendedSearch
{
    internal static class ExtendedSearchPasswordComplexity
    {
        internal static ArrayList GetSearchResult(System.Collections.ICollection a_userList)
        {
            ArrayList searchResult = new ArrayList();
            User.IATUserManager userManager = Base.User.UserManager;
            foreach (User.ATUserSerial serialUser in a_userList)
            {
                // A nonzero bitwise AND means the PASSWORD bit is set in the login mode, whatever
                // other mode bits are present.
                bool loginPossible = (serialUser.LoginMode & (uint)User.ATUserLoginModes.PASSWORD) > 0;
                if (loginPossible && !userManager.IsComplexityEnough(serialUser.ObjectGuid))
                {
                    searchResult.Add(serialUser);
                }
            }
            return searchResult;
        }
    }
}
