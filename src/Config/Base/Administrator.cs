using System.Linq;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.Config.Base
{
    /// <summary>
    /// Zugriff auf die Administratoren und die Rechte des angemeldeten Administrators
    /// </summary>
    public static class Administrator
    {
        /// <summary>
        /// Der Administrator-Manager des Servers
        /// </summary>
        public static IATAdministratorManager AdministratorManager
        {
            // Looked up again on every access. It is null when the loader has no such object, or
            // when the object does not implement IATAdministratorManager, because of the as cast.
            get { return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameAdministratorManager) as IATAdministratorManager; }
        }

        /// <summary>
        /// Der angemeldete Administrator, null wenn der Client kein Administrator ist
        /// </summary>
        public static ATAdministrator CurrentAdministrator
        {
            get
            {
                IATAdministratorManager manager = AdministratorManager;
                // Queries all administrators on every call. The result is null without a manager,
                // or when no administrator has the client's user GUID.
                return manager == null ? null : manager.AdminQueryAll().FirstOrDefault(a => a.ObjectGuid.Equals(ATAuthenticationServices.ClientIdentity.UserGuid));
            }
        }

        /// <summary>
        /// Der angemeldete Administrator hat die Rolle Superadmin
        /// </summary>
        public static bool HasRoleSuperadmin
        {
            // False when the client is no administrator, since HasRole needs CurrentAdministrator.
            get { return HasRole(ATAdminRoleEnum.EnSuperadmin); }
        }

        /// <summary>
        /// Der angemeldete Administrator hat die Rolle Datenschutzbeauftragter
        /// </summary>
        public static bool HasRoleDataProtectionOfficer
        {
            // Same rule as HasRoleSuperadmin, for the data protection officer flag.
            get { return HasRole(ATAdminRoleEnum.EnAdminRoleDataProtectionOfficer); }
        }

        /// <summary>
        /// Prüft, ob der Benutzer ein nicht gesperrter Administrator ist (Berechtigung eines Action-Managers)
        /// </summary>
        public static bool IsAdmin(ATGuid a_userGuid, string a_module, bool a_isReadOnly)
        {
            IATAdministratorManager manager = AdministratorManager;
            // Locked administrators are refused. Without a manager the answer is false, so no
            // module means no admin rights.
            return manager != null && manager.AdminQueryAll().Any(a => a.ObjectGuid.Equals(a_userGuid) && !a.Locked);
        }

        private static bool HasRole(ATAdminRoleEnum a_role)
        {
            ATAdministrator admin = CurrentAdministrator;
            // AdminRole is a flag set, and every bit of a_role has to be present. With AdminRole
            // 6: role 4 gives 6 & 4 == 4, true; role 8 gives 6 & 8 == 0, false. A role of 0 is
            // true for any administrator.
            return admin != null && (admin.AdminRole & a_role) == a_role;
        }
    }
}
