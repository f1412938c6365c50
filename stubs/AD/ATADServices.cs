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
