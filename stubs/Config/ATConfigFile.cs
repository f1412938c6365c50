// Stand-in for the Atlas server: the server's config-file settings, read from appSettings
// ("ATConfigFile.<Name>"), each defaulting to a plain installation.
namespace CALBEREL.Atlas.Config
{
    public static class ATConfigFile
    {
        public static bool ClientConfigShowInternalBranches => ATAppSettings.GetBool("ATConfigFile.ClientConfigShowInternalBranches", false);

        public static bool MobileControlConfigurationEnabled => ATAppSettings.GetBool("ATConfigFile.MobileControlConfigurationEnabled", false);

        public static bool IsFederationActivated => ATAppSettings.GetBool("ATConfigFile.IsFederationActivated", false);

        /// <summary>The admin client lists the internal teams (of the server's own modules) too.</summary>
        public static bool ClientConfigShowInternalTeams => ATAppSettings.GetBool("ATConfigFile.ClientConfigShowInternalTeams", false);

        /// <summary>The configuration offers the Microsoft Graph apps and settings.</summary>
        public static bool GraphConfigurationEnabled => ATAppSettings.GetBool("ATConfigFile.GraphConfigurationEnabled", false);

        /// <summary>The most entries the administrator log lists.</summary>
        public static int AdministratorLogMaxQueryHits => ATAppSettings.GetInt("ATConfigFile.AdministratorLogMaxQueryHits", 1000);

        public static bool WebMeetingEnabled => ATAppSettings.GetBool("ATConfigFile.WebMeetingEnabled", true);

        public static bool ConferencingServiceEnabled => ATAppSettings.GetBool("ATConfigFile.ConferencingServiceEnabled", true);

        public static bool MobileShowSoftphoneMobileInAdminUi => ATAppSettings.GetBool("ATConfigFile.MobileShowSoftphoneMobileInAdminUi", false);

        public static bool SipSoftphoneConfigurationEnabled => ATAppSettings.GetBool("ATConfigFile.SipSoftphoneConfigurationEnabled", false);

        /// <summary>How virtual lines are named (appSetting: a name of ATLineDisplayNames).</summary>
        public static ATLineDisplayNames LineDisplayName
        {
            get
            {
                ATLineDisplayNames value;
                return System.Enum.TryParse(ATAppSettings.Get("ATConfigFile.LineDisplayName", null), true, out value) ? value : ATLineDisplayNames.LineName;
            }
        }
    }
}
