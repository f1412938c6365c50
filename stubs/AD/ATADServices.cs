// Stand-in for the Atlas server: Active Directory access. It hands on to System.DirectoryServices;
// the server's own domain is the directory server that the host's settings name
// ("ATADServices.Server", read with the account "ATADServices.UserName" / "ATADServices.Password"),
// here OpenLDAP's slapd with the files of stubs/AD.
using System;
using System.DirectoryServices;
using System.Linq;
using CALBEREL.Atlas.Config;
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
        /// The root of the directory for the access type: for LDAP and GC the path given as binding (GC:// read
        /// as LDAP://), for a remote binding the naming context of the named server, else the own domain.
        /// </summary>
        public static DirectoryEntry CreateRoot(ATADAccessTypes a_accessType, string a_binding, string a_userName, string a_password)
        {
            switch (a_accessType)
            {
                case ATADAccessTypes.LDAP:
                case ATADAccessTypes.GC:
                    string path = FormatPath(a_binding) ?? string.Empty;
                    path = path.StartsWith("GC://", StringComparison.Ordinal) ? "LDAP://" + path.Substring(5) : path;
                    if (GetBindingHost(path).Length > 0)
                    {
                        return new DirectoryEntry(path, a_userName, a_password);
                    }

                    return CreateOwnDomainEntry(path.Length > 7 ? path.Substring(7) : null, a_userName, a_password);

                case ATADAccessTypes.GlobalCatalogRemote:
                case ATADAccessTypes.DomainLocalRemote:
                case ATADAccessTypes.DomainRemote:
                    return new DirectoryEntry("LDAP://" + a_binding + "/" + GetNamingContext("LDAP://" + a_binding + "/", a_userName, a_password), a_userName, a_password);

                default:
                    return CreateOwnDomainEntry(null, a_userName, a_password);
            }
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
        /// a_timeoutSeconds), each named by its DN.
        /// </summary>
        public static System.Collections.Generic.List<ATADMember> GetMembersBySearch(string a_searchBase, string a_filter, SearchScope a_scope, int a_timeoutSeconds, int a_maxCount, string a_userName, string a_password)
        {
            DirectoryEntry root = CreateRoot(ATADAccessTypes.LDAP, a_searchBase, a_userName, a_password);
            var searcher = new DirectorySearcher(root, a_filter, new[] { "objectClass" }, a_scope);
            try
            {
                searcher.SizeLimit = a_maxCount;
                searcher.ServerTimeLimit = searcher.ClientTimeout = TimeSpan.FromSeconds(a_timeoutSeconds);
                return searcher.FindAll().Cast<SearchResult>().Select(r => new ATADMember(GetDistinguishedName(r.Path))).ToList();
            }
            finally
            {
                Release(searcher, root);
            }
        }

        /// <summary>The members of the security group (at most a_maxCount): the DNs its "member" values hold.</summary>
        public static System.Collections.Generic.List<ATADMember> GetMembersBySecurityGroup(string a_securityGroup, int a_timeoutSeconds, int a_maxCount, string a_userName, string a_password)
        {
            DirectoryEntry group = CreateRoot(ATADAccessTypes.LDAP, a_securityGroup, a_userName, a_password);
            try
            {
                return group.Properties["member"].Cast<object>().Take(a_maxCount).Select(m => new ATADMember(m.ToString())).ToList();
            }
            finally
            {
                Release(group);
            }
        }

        /// <summary>
        /// The own domain (below it the DN a_dn, when given) on the directory server the settings name, read
        /// with the given account or else the settings' one.
        /// </summary>
        private static DirectoryEntry CreateOwnDomainEntry(string a_dn, string a_userName, string a_password)
        {
            string server = ATAppSettings.Get("ATADServices.Server", null);
            if (string.IsNullOrEmpty(server))
            {
                throw new InvalidOperationException("The server belongs to no Active Directory domain.");
            }

            if (string.IsNullOrEmpty(a_userName))
            {
                a_userName = ATAppSettings.Get("ATADServices.UserName", null);
                a_password = ATAppSettings.Get("ATADServices.Password", null);
            }

            string serverPath = "LDAP://" + server + "/";
            return new DirectoryEntry(serverPath + (string.IsNullOrEmpty(a_dn) ? GetNamingContext(serverPath, a_userName, a_password) : a_dn), a_userName, a_password);
        }

        /// <summary>The naming context that the server's rootDSE names (its default one, else its first).</summary>
        private static string GetNamingContext(string a_serverPath, string a_userName, string a_password)
        {
            var rootDse = new DirectoryEntry(a_serverPath, a_userName, a_password);
            var searcher = new DirectorySearcher(rootDse, "(objectClass=*)", new[] { "defaultNamingContext", "namingContexts" }, SearchScope.Base);
            try
            {
                SearchResult result = searcher.FindOne();
                ResultPropertyValueCollection contexts = result == null ? null : result.Properties[result.Properties.Contains("defaultNamingContext") ? "defaultNamingContext" : "namingContexts"];
                if (contexts == null || contexts.Count == 0)
                {
                    throw new InvalidOperationException(string.Format("{0} names no naming context.", a_serverPath));
                }

                return contexts[0].ToString();
            }
            finally
            {
                Release(searcher, rootDse);
            }
        }

        /// <summary>
        /// Disposes the directory objects. Mono's LDAP connection may throw a NullReferenceException while it
        /// closes, when its reader thread ends at the same time; the connection is closed all the same.
        /// </summary>
        public static void Release(params IDisposable[] a_objects)
        {
            foreach (IDisposable directoryObject in a_objects)
            {
                try
                {
                    directoryObject.Dispose();
                }
                catch (NullReferenceException)
                {
                }
            }
        }

        /// <summary>The DN of "LDAP://server:port/DN" (or "LDAP://DN").</summary>
        private static string GetDistinguishedName(string a_path)
        {
            string path = a_path.Substring(a_path.IndexOf("://", StringComparison.Ordinal) + 3);
            int server = GetServerPart(a_path).Length;
            return server == 0 ? path : path.Substring(Math.Min(path.Length, server + 1));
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
