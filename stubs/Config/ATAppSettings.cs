// Stand-in for the Atlas server: reads the host program's appSettings.
using System.Configuration;

namespace CALBEREL.Atlas.Config
{
    internal static class ATAppSettings
    {
        public static string Get(string a_key, string a_default)
        {
            string value = ConfigurationManager.AppSettings[a_key];
            return string.IsNullOrEmpty(value) ? a_default : value;
        }

        public static bool GetBool(string a_key, bool a_default)
        {
            bool value;
            return bool.TryParse(Get(a_key, null), out value) ? value : a_default;
        }

        public static int GetInt(string a_key, int a_default)
        {
            int value;
            return int.TryParse(Get(a_key, null), out value) ? value : a_default;
        }
    }
}
