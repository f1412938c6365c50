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
            // No client identity, or no locale, falls back to "en".
            string locale = ATAuthenticationServices.ClientIdentity == null ? null : ATAuthenticationServices.ClientIdentity.Locale;
            try
            {
                // "de-CH" gives "de". A locale name the runtime rejects throws
                // CultureNotFoundException and also ends in "en".
                return String.IsNullOrWhiteSpace(locale) ? "en" : new CultureInfo(locale).TwoLetterISOLanguageName;
            }
            catch (CultureNotFoundException)
            {
                return "en";
            }
        }

        /// <summary>
        /// Die Sprachen des Servers (zweistelliger Code, Anzeigename)
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, string> GetAvailableLanguages()
        {
            CALBEREL.Atlas.User.Language.IATUserLanguageManager manager = User.UserLanguageManager;
            // Without a manager an empty dictionary comes back, never null.
            return manager == null ? new System.Collections.Generic.Dictionary<string, string>() : manager.GetSupportedLanguages();
        }

        /// <summary>
        /// Die Sprachen des Servers (zweistelliger Code, Anzeigename), nach Anzeigename sortiert
        /// </summary>
        public static System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, string>> GetAvailableLanguagesSorted()
        {
            // Sorted by display name in the current culture, ignoring case. ToList fixes the order
            // when the call is made.
            return System.Linq.Enumerable.ToList(System.Linq.Enumerable.OrderBy(GetAvailableLanguages(), l => l.Value, StringComparer.CurrentCultureIgnoreCase));
        }
    }
}
