/*
 * Holds the server-wide settings the admin client edits: proxy, published server, feature
 * switches, default and current URLs, and the XMPP domain. Host and port are stored separately,
 * and the Binding properties convert them to and from one "Host:Port" text through ToBinding and
 * FromBinding. These two bracket IPv6 hosts, so that a host and port written out as text can be
 * split back into the same host and port. The two proxy authentication flags are views of one enum
 * value.
 */
using System;
using System.Globalization;

namespace CALBEREL.Atlas.Visualization.Config.Server
{
	/// <summary>
	/// General settings of the server (proxy, published server, URLs, XMPP domain)
	/// </summary>
	[Serializable]
	public class CFGAtlasServerSettings : ATVisualParamObject
	{
		#region construction

		/// <param name="a_conferencingAvailable">Conferences (web meeting) are available on the server</param>
		public CFGAtlasServerSettings(bool a_conferencingAvailable)
		{
			ConferencingAvailable = a_conferencingAvailable;
		}

		#endregion construction

		#region public attributes

		/// <summary>
		/// Conferences (web meeting) are available on the server
		/// </summary>
		public bool ConferencingAvailable { get; private set; }

		public bool AllowAutoLogon { get; set; }

		public bool EnablePushNotifications { get; set; }

		public bool ProxyForPushNotificationsEnabled { get; set; }

		public bool EnableWebMeeting { get; set; }

		#region proxy

		public bool ProxyEnabled { get; set; }

		public string ProxyHost { get; set; }

		public int ProxyPort { get; set; }

		/// <summary>
		/// Proxy as "Host:Port"
		/// </summary>
		public string ProxyBinding
		{
			// An empty or whitespace host gives an empty string, whatever the port.
			get { return ToBinding(ProxyHost, ProxyPort); }
			set
			{
				string host;
				int port;
				// The setter always overwrites both parts; empty text, or a port that cannot be
				// parsed, leaves ProxyPort at 0.
				FromBinding(value, out host, out port);
				ProxyHost = host;
				ProxyPort = port;
			}
		}

		public bool ProxyAuthentication { get; set; }

		public ATProxyAuthenticationMode ProxyAuthenticationMode { get; set; }

		public bool ProxyAuthenticationModeIntegratedWindowsAuthentication
		{
			get { return ProxyAuthenticationMode == ATProxyAuthenticationMode.IntegratedWindowsAuthentication; }
			// Setting either flag to false selects the other mode, so the two flags can never both
			// be true or both be false.
			set { ProxyAuthenticationMode = value ? ATProxyAuthenticationMode.IntegratedWindowsAuthentication : ATProxyAuthenticationMode.UsernamePassword; }
		}

		public bool ProxyAuthenticationModeUsernamePassword
		{
			get { return ProxyAuthenticationMode == ATProxyAuthenticationMode.UsernamePassword; }
			set { ProxyAuthenticationMode = value ? ATProxyAuthenticationMode.UsernamePassword : ATProxyAuthenticationMode.IntegratedWindowsAuthentication; }
		}

		public string ProxyAuthenticationUsername { get; set; }

		public string ProxyAuthenticationPassword { get; set; }

		#endregion proxy

		#region published server

		public bool PublishServer { get; set; }

		public string PublishedServerHost { get; set; }

		public int PublishedServerPort { get; set; }

		/// <summary>
		/// Published server as "Host:Port"
		/// </summary>
		public string PublishedServerBinding
		{
			get { return ToBinding(PublishedServerHost, PublishedServerPort); }
			set
			{
				string host;
				int port;
				FromBinding(value, out host, out port);
				PublishedServerHost = host;
				PublishedServerPort = port;
			}
		}

		#endregion published server

		#region URLs

		public string UrlDocumentation { get; set; }

		public string UrlDocumentationDefault { get; set; }

		public string UrlMobile { get; set; }

		public string UrlMobileDefault { get; set; }

		public string UrlWebClientApi { get; set; }

		public string UrlWebClientApiDefault { get; set; }

		public string UrlUMSettings { get; set; }

		public string UrlUMSettingsDefault { get; set; }

		public string UrlWebMeeting { get; set; }

		public string UrlWebMeetingDefault { get; set; }

		#endregion URLs

		public string XmppDomain { get; set; }

		#endregion public attributes

		#region private methods

		private static string ToBinding(string a_host, int a_port)
		{
			// Worked examples: ("proxy", 8080) gives "proxy:8080", ("fe80::1", 443) gives
			// "[fe80::1]:443", and a port of 0 or less leaves the port out.
			if (String.IsNullOrWhiteSpace(a_host))
			{
				return String.Empty;
			}

			// Brackets keep the colons of an IPv6 host apart from the port separator, so
			// FromBinding can split the text again.
			string host = a_host.Contains(":") && !a_host.StartsWith("[") ? "[" + a_host + "]" : a_host;
			return a_port > 0 ? host + ":" + a_port.ToString(CultureInfo.InvariantCulture) : host;
		}

		private static void FromBinding(string a_binding, out string a_host, out int a_port)
		{
			a_host = String.Empty;
			a_port = 0;
			if (String.IsNullOrWhiteSpace(a_binding))
			{
				return;
			}

			string binding = a_binding.Trim();
			// Examples: "host:80" has a single colon, so the port is 80. "[fe80::1]:443" has its
			// last "]" before the last colon, so the port is 443. "fe80::1" has several colons and
			// no brackets, so all of it is the host. ":80" has its colon at index 0, so it stays
			// the host.
			int separator = binding.LastIndexOf(':');
			// IPv6 addresses without brackets have no port
			if (separator > 0 && (binding.IndexOf(':') == separator || binding.LastIndexOf(']') < separator && binding.StartsWith("[")))
			{
				int port;
				// NumberStyles.None accepts digits only, so "host:abc" or an Int32 overflow keeps
				// the whole text as the host and the port stays 0.
				if (Int32.TryParse(binding.Substring(separator + 1), NumberStyles.None, CultureInfo.InvariantCulture, out port))
				{
					a_port = port;
					binding = binding.Substring(0, separator);
				}
			}

			// Brackets are stripped only here, so "[::1]" with no port becomes the host "::1".
			a_host = binding.TrimStart('[').TrimEnd(']');
		}

		#endregion private methods
	}
}
