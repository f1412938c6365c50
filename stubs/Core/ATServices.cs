// Stand-in for the Atlas server: the server's fixed GUIDs (built-in users and the internal config
// groups); the user manager creates these objects when it starts.
namespace CALBEREL.Atlas
{
    public static class ATServices
    {
        /// <summary>The built-in user account of the server's administrator.</summary>
        public static readonly ATGuid UserXSAtlasAdminGuid = new ATGuid("00000000-0000-0000-0000-000000000010");

        /// <summary>The built-in technical user with which the TSP reaches the server.</summary>
        public static readonly ATGuid UserXSTSPSystemAccessGuid = new ATGuid("00000000-0000-0000-0000-000000000011");

        /// <summary>The internal branch that holds the internal config groups.</summary>
        public static readonly ATGuid InternalBranchGuid = new ATGuid("00000000-0000-0000-0000-000000000220");

        /// <summary>The config group of the web meeting guests.</summary>
        public static readonly ATGuid WebMeetingDefaultGroupGuid = new ATGuid("00000000-0000-0000-0000-000000000221");

        /// <summary>The config group of the external users of federated servers.</summary>
        public static readonly ATGuid FederationExtDefaultGroupGuid = new ATGuid("00000000-0000-0000-0000-000000000222");

        /// <summary>The container of the templates (the directory's templates container).</summary>
        public static readonly ATGuid ContainerXSTemplateGuid = CALBEREL.Atlas.Directory.ATDirectoryServices.ContainerTemplateGuid;
    }
}
