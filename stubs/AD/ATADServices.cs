// Stand-in for the Atlas server: Active Directory access. The stand-in reads an ADsPath
// ("LDAP://server:port/DN", "GC://DN") by its form only; it binds to no directory server.
using System;
using CALBEREL.Atlas.Net;

namespace CALBEREL.Atlas.AD
{
    public static class ATADServices
    {
        /// <summary>
        /// Tells whether the path binds through the domain (no server named, or the server's own
        /// domain named) rather than to a given server.
        /// </summary>
        public static bool IsDomainBinding(string a_path, string a_userName, string a_password)
        {
            string host = GetBindingHost(a_path);
            if (string.IsNullOrEmpty(host))
            {
                return true;
            }

            string domain = ATIPServices.DomainName;
            return !string.IsNullOrEmpty(domain) && string.Equals(host, domain, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The server (or domain) the path names; empty when it names none.</summary>
        public static string GetBindingHost(string a_path)
        {
            string server = GetServerPart(a_path);
            int colon = server.LastIndexOf(':');
            return colon < 0 ? server : server.Substring(0, colon);
        }

        /// <summary>The port the path names; 0 when it names none.</summary>
        public static int GetBindingPort(string a_path)
        {
            string server = GetServerPart(a_path);
            int colon = server.LastIndexOf(':');
            int port;
            return colon >= 0 && int.TryParse(server.Substring(colon + 1), out port) && port > 0 && port <= 65535 ? port : 0;
        }

        /// <summary>
        /// The root of the directory for the access type. The stand-in's server belongs to no Active
        /// Directory domain, so there is no root to bind to.
        /// </summary>
        public static System.DirectoryServices.DirectoryEntry CreateRoot(ATADAccessTypes a_accessType, string a_binding, string a_userName, string a_password)
        {
            throw new InvalidOperationException(string.Format("The server belongs to no Active Directory domain ({0}{1}).", a_accessType, string.IsNullOrEmpty(a_binding) ? string.Empty : ", " + a_binding));
        }

        /// <summary>The path as an ADsPath: "LDAP://" put before a bare DN, the scheme written in capitals.</summary>
        public static string FormatPath(string a_path)
        {
            if (string.IsNullOrWhiteSpace(a_path))
            {
                return a_path;
            }

            string path = a_path.Trim();
            int scheme = path.IndexOf("://", StringComparison.Ordinal);
            return scheme < 0 ? "LDAP://" + path : path.Substring(0, scheme).ToUpperInvariant() + path.Substring(scheme);
        }

        /// <summary>
        /// The objects below the base that the LDAP filter finds (at most a_maxCount, waiting at most
        /// a_timeoutSeconds). The stand-in's server belongs to no domain: the search finds nothing.
        /// </summary>
        public static System.Collections.Generic.List<ATADMember> GetMembersBySearch(string a_searchBase, string a_filter, System.DirectoryServices.SearchScope a_scope, int a_timeoutSeconds, int a_maxCount, string a_userName, string a_password)
        {
            return new System.Collections.Generic.List<ATADMember>();
        }

        /// <summary>The members of the security group (at most a_maxCount). The stand-in's server belongs to no domain: the group has none.</summary>
        public static System.Collections.Generic.List<ATADMember> GetMembersBySecurityGroup(string a_securityGroup, int a_timeoutSeconds, int a_maxCount, string a_userName, string a_password)
        {
            return new System.Collections.Generic.List<ATADMember>();
        }

        /// <summary>"server:port" of "LDAP://server:port/DN"; empty for "LDAP://DN".</summary>
        private static string GetServerPart(string a_path)
        {
            if (string.IsNullOrWhiteSpace(a_path))
            {
                return string.Empty;
            }

            string path = a_path.Trim();
            int scheme = path.IndexOf("://", StringComparison.Ordinal);
            if (scheme >= 0)
            {
                path = path.Substring(scheme + 3);
            }

            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);

            // ohne Server beginnt der Pfad gleich mit dem DN ("DC=...,DC=...")
            return first.IndexOf('=') >= 0 ? string.Empty : first;
        }
    }
}
