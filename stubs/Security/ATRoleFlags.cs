// Stand-in for the Atlas server: the role flags of the security API, each the administrator role
// of ATAdminRoleEnum it stands for.
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.Security
{
    public static class ATRoleFlags
    {
        /// <summary>The administrator of the whole server (all branches): the super administrator.</summary>
        public const ATAdminRoleEnum Administrator = ATAdminRoleEnum.EnSuperadmin;
    }
}
