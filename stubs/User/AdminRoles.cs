// Stand-in for the Atlas server: the administrator roles under the names of the older
// administrator listing, each the role of ATAdminRoleEnum it stands for.
namespace CALBEREL.Atlas.User
{
    public static class AdminRoles
    {
        public const ATAdminRoleEnum SuperAdmin = ATAdminRoleEnum.EnSuperadmin;
    }
}
