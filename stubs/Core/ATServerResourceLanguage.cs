// Stand-in for the Atlas server: the language of the server's own texts, from the appSetting
// "ATServerResourceLanguage" (English when it is missing).
using System.Globalization;
using CALBEREL.Atlas.Config;

namespace CALBEREL.Atlas
{
    public static class ATServerResourceLanguage
    {
        public static CultureInfo GetServerInternalLanguage()
        {
            return CultureInfo.GetCultureInfo(ATAppSettings.Get("ATServerResourceLanguage", "en"));
        }
    }
}
