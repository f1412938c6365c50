// Stand-in for the Atlas server: the server's config-file settings, read from appSettings
// ("ATConfigFile.<Name>"), each defaulting to a plain installation.
namespace CALBEREL.Atlas.Config
{
    public static class ATConfigFile
    {
        public static bool ClientConfigShowInternalBranches => ATAppSettings.GetBool("ATConfigFile.ClientConfigShowInternalBranches", false);

        public static bool MobileControlConfigurationEnabled => ATAppSettings.GetBool("ATConfigFile.MobileControlConfigurationEnabled", false);

        public static bool IsFederationActivated => ATAppSettings.GetBool("ATConfigFile.IsFederationActivated", false);

        public static bool WebMeetingEnabled => ATAppSettings.GetBool("ATConfigFile.WebMeetingEnabled", true);

        public static bool ConferencingServiceEnabled => ATAppSettings.GetBool("ATConfigFile.ConferencingServiceEnabled", true);
    }
}
