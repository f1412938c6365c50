// Stand-in for the Atlas server: the server's web helpers. Building a proxy object reaches no network.
using System.Net;

namespace CALBEREL.Atlas.Net
{
    public static class ATWebServices
    {
        /// <summary>The web proxy at the host and port, signing in as the mode says when a_authenticationEnabled.</summary>
        public static IWebProxy GetWebProxy(string a_host, int a_port, bool a_authenticationEnabled, ATCltDefines.ProxyAuthenticationModes a_authenticationMode, string a_userName, string a_password)
        {
            var proxy = a_port > 0 ? new WebProxy(a_host, a_port) : new WebProxy(a_host);
            if (a_authenticationEnabled)
            {
                proxy.Credentials = a_authenticationMode == ATCltDefines.ProxyAuthenticationModes.UsernamePassword
                    ? new NetworkCredential(a_userName, a_password)
                    : CredentialCache.DefaultCredentials;
            }

            return proxy;
        }
    }
}
