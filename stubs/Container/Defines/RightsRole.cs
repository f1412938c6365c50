// Stand-in for the Atlas server: the server's older names of the administrator roles, as the
// configuration tree checks them, each mapped to the role of ATAdminRoleEnum that covers it.
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.Container.Defines
{
    public static class RightsRole
    {
        /// <summary>The whole configuration: the super administrator.</summary>
        public const ATAdminRoleEnum EasyAdmin_Configuration = ATAdminRoleEnum.EnSuperadmin;

        /// <summary>The directory connectors.</summary>
        public const ATAdminRoleEnum DirectoryManager = ATAdminRoleEnum.EnAdminRoleConfigConnector;

        /// <summary>Voicemail and messaging.</summary>
        public const ATAdminRoleEnum MessagingAdministration = ATAdminRoleEnum.EnAdminRoleConfigVoicemail;

        /// <summary>Phone access, auto attendants and workflows of the UM module.</summary>
        public const ATAdminRoleEnum UserAdministrationAndPasswords = ATAdminRoleEnum.EnAdminRoleConfigVoicemail;

        /// <summary>Workgroups and monitoring groups (Teams).</summary>
        public const ATAdminRoleEnum StatsAdministration = ATAdminRoleEnum.EnAdminRoleConfigWorkgroups;

        /// <summary>The call center (TeamDesk) and its statistics.</summary>
        public const ATAdminRoleEnum MatrixAdministration = ATAdminRoleEnum.EnAdminRoleTeamDeskEditor;

        /// <summary>The call-center dashboards of a sub administrator.</summary>
        public const ATAdminRoleEnum SubAdmin_Configuration = ATAdminRoleEnum.EnAdminRoleDashboardDesigner;
    }
}
