// Stand-in for the Atlas server: keeps the administrators in the directory; the built-in
// super administrator exists from the start.
using System;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Container;

namespace CALBEREL.Atlas.User
{
    [ATHostObject(ATLoaderServices.ObjectNameAdministratorManager)]
    public class ATAdministratorManager : IATAdministratorManager
    {
        public const string ObjectClass = "calberelAtlasAdministrator";

        public static readonly ATGuid ContainerAdministratorsGuid = new ATGuid("00000000-0000-0000-0000-0000000002A0");

        public static ATAdministratorManager Instance { get; } = new ATAdministratorManager();

        private ATAdministratorManager()
        {
            ATDirectoryServices.CreateContainer(ContainerAdministratorsGuid, ATDirectoryServices.ContainerRootGuid, "Administrators");
            Write(new ATAdministrator
            {
                ObjectGuid = ATAuthenticationServices.BuiltinAdministratorGuid,
                AccountName = "Administrator",
                LastName = "Administrator",
                AdminRole = ATAdminRoleEnum.EnSuperadmin,
            });
        }

        public ATAdministrator AdminGetNew()
        {
            return new ATAdministrator();
        }

        public void AdminCreateNew(ATAdministrator a_admin)
        {
            if (string.IsNullOrWhiteSpace(a_admin.AccountName))
            {
                throw new ArgumentException("An administrator needs an account name.");
            }

            CheckAccountNameFree(a_admin.AccountName, null);

            if (a_admin.ObjectGuid == null || a_admin.ObjectGuid.IsEmptyGuid)
            {
                a_admin.ObjectGuid = ATGuid.NewGuid();
            }

            Write(a_admin);
        }

        public ATAdministrator AdminQuery(ATGuid a_guid, bool a_showInternalBranches)
        {
            ATAdministrator admin = AdminFind(a_guid);
            if (admin == null)
            {
                throw new ATDirectoryUnknownObjectException(a_guid);
            }

            return admin;
        }

        public ATAdministrator AdminFind(ATGuid a_guid)
        {
            ATDirectoryObject entry = ATDirectoryServices.FindObject(a_guid);
            return entry != null && entry.IsOfClass(ObjectClass) ? ((ATAdministrator)entry.Data).Clone() : null;
        }

        public List<ATAdministrator> AdminQueryAll()
        {
            return ATDirectoryServices.GetChildObjects(ContainerAdministratorsGuid, null, new[] { ObjectClass }, false)
                .Select(o => ((ATAdministrator)o.Data).Clone()).ToList();
        }

        public void AdminUpdate(ATAdministrator a_admin)
        {
            AdminQuery(a_admin.ObjectGuid, true);
            CheckAccountNameFree(a_admin.AccountName, a_admin.ObjectGuid);
            Write(a_admin);
        }

        /// <summary>Refuses an account name that an administrator other than the given one has.</summary>
        private void CheckAccountNameFree(string a_accountName, ATGuid a_adminGuid)
        {
            if (AdminQueryAll().Any(a => a.ObjectGuid != a_adminGuid && string.Equals(a.AccountName, a_accountName, StringComparison.OrdinalIgnoreCase)))
            {
                throw new ArgumentException(string.Format("The account name '{0}' is taken.", a_accountName));
            }
        }

        public void AdminDelete(ATGuid a_guid)
        {
            if (a_guid.Equals(ATAuthenticationServices.BuiltinAdministratorGuid))
            {
                throw new ATSecurityException("The built-in administrator cannot be deleted.");
            }

            AdminQuery(a_guid, true);
            ATDirectoryServices.DeleteObject(a_guid);
        }

        /// <summary>
        /// Counts the config groups of the administrator's branches (all visible branches for a super administrator
        /// or an administrator without listed branches).
        /// </summary>
        public bool AdminHasSeveralConfigGroups(ATGuid a_adminGuid)
        {
            ATAdministrator admin = AdminFind(a_adminGuid);
            if (admin == null)
            {
                return false;
            }

            IEnumerable<ATBranch> branches = ATUserManager.Instance.BranchQueryAll(false, false, false);
            if ((admin.AdminRole & ATAdminRoleEnum.EnSuperadmin) != ATAdminRoleEnum.EnSuperadmin && admin.ListBranches.Count > 0)
            {
                branches = branches.Where(b => admin.ListBranches.Contains(b.ObjectGuid));
            }

            return branches.Sum(b => ATUserManager.Instance.ConfigGroupQueryAll(b.ObjectGuid, false, false, false).Count) > 1;
        }

        public int AdminGetCount()
        {
            return AdminQueryAll().Count;
        }

        private void Write(ATAdministrator a_admin)
        {
            var entry = new ATDirectoryObject(a_admin.ObjectGuid, ContainerAdministratorsGuid, ObjectClass)
            {
                Name = a_admin.AccountName,
                Description = a_admin.Description,
                Data = a_admin.Clone(),
            };
            ATDirectoryServices.WriteObject(entry);
        }
    }
}
