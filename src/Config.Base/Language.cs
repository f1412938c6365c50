using System;
using System.Globalization;
using CALBEREL.Atlas.Security;

namespace CALBEREL.Atlas.Config.Base
{
    /// <summary>
    /// Zugriff auf die Sprachen
    /// </summary>
    public static class Language
    {
        /// <summary>
        /// Die Sprache (zweistelliger Code, z.B. "de") des angemeldeten Clients
        /// </summary>
        public static string GetUserLanguage()
        {
            string locale = ATAuthenticationServices.ClientIdentity == null ? null : ATAuthenticationServices.ClientIdentity.Locale;
            try
            {
                return String.IsNullOrWhiteSpace(locale) ? "en" : new CultureInfo(locale).TwoLetterISOLanguageName;
            }
            catch (CultureNotFoundException)
            {
                return "en";
            }
        }
    }
}
