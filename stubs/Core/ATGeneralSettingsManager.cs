// Stand-in for the Atlas server: the general settings manager. It keeps the server's general
// settings in memory; an empty URL or XMPP domain stands for its default, which the manager fills
// in from the published server (or this machine's name).
using System;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Net;

namespace CALBEREL.Atlas
{
    [ATHostObject("GeneralSettingsManager")]
    public class ATGeneralSettingsManager
    {
        /// <summary>What the admin client gets instead of a stored password, and sends back when it is unchanged.</summary>
        public const string PasswordPlaceholder = "***************";

        private readonly object m_lock = new object();
        private ATGeneralSettingsSerial m_settings = new ATGeneralSettingsSerial();

        public static ATGeneralSettingsManager Instance { get; } = new ATGeneralSettingsManager();

        private ATGeneralSettingsManager()
        {
        }

        #region defaults

        public static string UrlDocumentationDefault => ServerBaseUrl + "/help";

        public static string UrlMobileDefault => ServerBaseUrl + "/mobile";

        public static string UrlWebClientApiDefault => ServerBaseUrl + "/webclientapi";

        public static string UrlUMSettingsDefault => ServerBaseUrl + "/umsettings";

        public static string UrlWebMeetingDefault => ServerBaseUrl + "/webmeeting";

        /// <summary>The statistics module's web portal (analytics).</summary>
        public static string UrlAnalyticsDefault => ServerBaseUrl + "/analytics";

        /// <summary>The dashboard the client shows when its template sets no URL.</summary>
        public static string UrlDashboardDefault => ServerBaseUrl + "/dashboard";

        /// <summary>The XMPP domain when none is set: this machine's fully qualified name.</summary>
        public static string XmppDomainDefault => ATIPServices.GetLocalFQDN().ToLowerInvariant();

        /// <summary>The address under which clients reach the server: the published server, else this machine.</summary>
        private static string ServerBaseUrl
        {
            get
            {
                ATGeneralSettingsSerial settings = Instance.GetSettings(false);
                if (settings.PublishServer && !string.IsNullOrWhiteSpace(settings.PublishedServerHost))
                {
                    return settings.PublishedServerPort > 0 && settings.PublishedServerPort != 443
                        ? string.Format("https://{0}:{1}", settings.PublishedServerHost.Trim(), settings.PublishedServerPort)
                        : "https://" + settings.PublishedServerHost.Trim();
                }

                return "https://" + ATIPServices.GetLocalFQDN().ToLowerInvariant();
            }
        }

        #endregion

        /// <summary>The XMPP domain in use (the default when none is set).</summary>
        public string XmppDomain
        {
            get
            {
                string domain;
                lock (m_lock)
                {
                    domain = m_settings.XmppDomain;
                }

                return string.IsNullOrWhiteSpace(domain) ? XmppDomainDefault : domain;
            }
        }

        /// <summary>
        /// A copy of the stored settings; the proxy password only with a_withPassword.
        /// </summary>
        public ATGeneralSettingsSerial GetSettings(bool a_withPassword)
        {
            ATGeneralSettingsSerial settings;
            lock (m_lock)
            {
                settings = m_settings.Clone();
            }

            if (!a_withPassword)
            {
                settings.ProxyAuthenticationPassword = null;
            }

            return settings;
        }

        /// <summary>
        /// Stores the settings. The proxy password is taken only with a_withPassword and when it is not
        /// the placeholder; else the stored one stays. Empty URLs are filled with their defaults in
        /// a_settings, so that the caller sees what is in use.
        /// </summary>
        public void SetSettings(ATGeneralSettingsSerial a_settings, bool a_withPassword)
        {
            if (a_settings == null)
            {
                throw new ArgumentNullException("a_settings");
            }

            lock (m_lock)
            {
                ATGeneralSettingsSerial stored = a_settings.Clone();
                if (!a_withPassword || a_settings.ProxyAuthenticationPassword == PasswordPlaceholder)
                {
                    stored.ProxyAuthenticationPassword = m_settings.ProxyAuthenticationPassword;
                }
                else if (stored.ProxyAuthenticationPassword == null)
                {
                    stored.ProxyAuthenticationPassword = string.Empty;
                }

                m_settings = stored;
            }

            a_settings.UrlDocumentation = OrDefault(a_settings.UrlDocumentation, UrlDocumentationDefault);
            a_settings.UrlMobile = OrDefault(a_settings.UrlMobile, UrlMobileDefault);
            a_settings.UrlWebClientApi = OrDefault(a_settings.UrlWebClientApi, UrlWebClientApiDefault);
            a_settings.UrlUMSettings = OrDefault(a_settings.UrlUMSettings, UrlUMSettingsDefault);
            a_settings.UrlWebMeeting = OrDefault(a_settings.UrlWebMeeting, UrlWebMeetingDefault);
        }

        private static string OrDefault(string a_value, string a_default)
        {
            return string.IsNullOrWhiteSpace(a_value) ? a_default : a_value.Trim();
        }
    }
}
