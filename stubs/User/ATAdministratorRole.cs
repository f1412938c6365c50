// Stand-in for the Atlas server: the administrator roles under the names of the older
// administrator API, each the role of ATAdminRoleEnum it stands for.
namespace CALBEREL.Atlas.User
{
    public static class ATAdministratorRole
    {
        /// <summary>The super administrator.</summary>
        public const ATAdminRoleEnum AdminRoleSuperAdmin = ATAdminRoleEnum.EnSuperadmin;

        /// <summary>The system administrator: the super administrator.</summary>
        public const ATAdminRoleEnum SYSADMIN = ATAdminRoleEnum.EnSuperadmin;
    }
}
