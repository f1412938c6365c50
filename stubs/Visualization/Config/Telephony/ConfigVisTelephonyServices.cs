// Stand-in for the Atlas server: the telephony module's configuration services, which it hands
// to the configuration module (the telephony configuration and its listings).
using CALBEREL.Atlas.Telephony.Config;

namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
    public static class ConfigVisTelephonyServices
    {
        public static IATTConfigManager GetTelephonyConfigManager()
        {
            return ATTConfigManager.Instance;
        }
    }
}
