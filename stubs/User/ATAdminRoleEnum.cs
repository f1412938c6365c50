// Stand-in for the Atlas server: the roles of an administrator.
using System;

namespace CALBEREL.Atlas.User
{
    [Flags]
    public enum ATAdminRoleEnum
    {
        EnAdminRoleNone = 0,
        EnAdminRoleConfigConnector = 1,
        EnAdminRoleConfigVoicemail = 2,
        EnAdminRoleConfigWorkgroups = 4,
        EnAdminRoleDashboardDesigner = 8,
        EnAdminRoleDataProtectionOfficer = 16,
        EnAdminRoleTeamDeskEditor = 32,
        EnSuperadmin = 64,
    }
}
