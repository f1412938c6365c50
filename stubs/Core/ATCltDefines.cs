// Stand-in for the Atlas server: values the server and its clients share.
namespace CALBEREL.Atlas
{
    public static class ATCltDefines
    {
        /// <summary>How a client or the server signs in at a web proxy.</summary>
        public enum ProxyAuthenticationModes
        {
            /// <summary>With the account the program runs as (integrated Windows authentication).</summary>
            IntegratedWindowsAuthentication = 0,

            /// <summary>With a user name and a password.</summary>
            UsernamePassword = 1,
        }
    }
}
