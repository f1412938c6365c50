// Stand-in for the Atlas server: how the server signs in at its web proxy.
namespace CALBEREL.Atlas
{
    public enum ATProxyAuthenticationMode
    {
        /// <summary>With the service account (integrated Windows authentication).</summary>
        IntegratedWindowsAuthentication = 0,

        /// <summary>With a user name and a password.</summary>
        UsernamePassword = 1,
    }
}
