// Stand-in for the Atlas server: keeps the users in the directory (object class "user").
using System;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.User
{
    [ATHostObject(ATLoaderServices.ObjectNameUserManager)]
    public partial class ATUserManager : IATUserManager
    {
        public const string ObjectClass = "user";

        public static ATUserManager Instance { get; } = new ATUserManager();

        private ATUserManager()
        {
            ATDirectoryServices.CreateContainer(ContainerBranchesGuid, ATDirectoryServices.ContainerRootGuid, "Organization");
        }

        public ATUserSerial UserGet(ATGuid a_guid, ATUserIncludeFlag a_include, bool a_throwIfMissing, ATUserIncludeFlag a_exclude)
        {
            ATDirectoryObject entry = ATDirectoryServices.FindObject(a_guid);
            if (entry == null || !entry.IsOfClass(ObjectClass))
            {
                throw new ATDirectoryUnknownObjectException(a_guid);
            }

            return ((ATUserSerial)entry.Data).Clone();
        }

        public void UserDelete(ATGuid a_guid, bool a_keepData)
        {
            ATUserSerial user = UserGet(a_guid, ATUserIncludeFlag.Basic, true, ATUserIncludeFlag.None);
            if (!user.AllowDelete)
            {
                throw new InvalidOperationException(string.Format("The user '{0}' may not be deleted.", user.AccountName));
            }

            ATDirectoryServices.DeleteObject(a_guid);
        }

        public ATUserPasswordComplexity GetPasswordComplexity(ATGuid a_guid)
        {
            ATDirectoryObject entry = ATDirectoryServices.FindObject(a_guid);
            return entry != null && entry.Data is ATUserSerial user ? user.PasswordComplexity : ATUserPasswordComplexity.None;
        }
    }
}
