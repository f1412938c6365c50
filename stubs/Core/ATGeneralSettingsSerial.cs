// Stand-in for the Atlas server: the server's general settings (web proxy, published server,
// client URLs, XMPP domain), as the general settings manager stores and hands them out.
using System;

namespace CALBEREL.Atlas
{
    [Serializable]
    public class ATGeneralSettingsSerial
    {
        public bool AllowAutoLogon { get; set; } = true;

        public bool EnablePushNotifications { get; set; }

        public bool ProxyForPushNotificationEnabled { get; set; }

        public bool EnableWebMeeting { get; set; }

        public bool ProxyEnabled { get; set; }

        public string ProxyHost { get; set; } = string.Empty;

        public int ProxyPort { get; set; }

        public bool ProxyAuthentication { get; set; }

        public ATProxyAuthenticationMode ProxyAuthenticationMode { get; set; }

        public string ProxyAuthenticationUsername { get; set; } = string.Empty;

        public string ProxyAuthenticationPassword { get; set; } = string.Empty;

        public bool PublishServer { get; set; }

        public string PublishedServerHost { get; set; } = string.Empty;

        public int PublishedServerPort { get; set; }

        public string UrlDocumentation { get; set; } = string.Empty;

        public string UrlMobile { get; set; } = string.Empty;

        public string UrlWebClientApi { get; set; } = string.Empty;

        public string UrlUMSettings { get; set; } = string.Empty;

        public string UrlWebMeeting { get; set; } = string.Empty;

        public string XmppDomain { get; set; } = string.Empty;

        public ATGeneralSettingsSerial Clone()
        {
            return (ATGeneralSettingsSerial)MemberwiseClone();
        }
    }
}
