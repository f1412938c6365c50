// Stand-in for the Atlas server: the administrator roles under the names of the older
// administrator API, each the role of ATAdminRoleEnum it stands for.
namespace CALBEREL.Atlas.User
{
    public static class ATAdministratorRole
    {
        /// <summary>The super administrator.</summary>
        public const ATAdminRoleEnum AdminRoleSuperAdmin = ATAdminRoleEnum.EnSuperadmin;
    }
}
