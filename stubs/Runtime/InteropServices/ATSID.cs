// Stand-in for the Atlas server: a Windows security identifier (SID) and its account name. The
// accounts of the stand-in's domain (appSetting "ATSID.Domain", default this machine's domain) are
// those its directory (ATADServices' own domain) holds: their sAMAccountName and objectSid.
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using System.Text.RegularExpressions;
using CALBEREL.Atlas.AD;
using CALBEREL.Atlas.Config;

namespace CALBEREL.Atlas.Runtime.InteropServices
{
    [Serializable]
    public class ATSID
    {
        private static readonly Regex s_sidPattern = new Regex(@"^S-1(-\d+)+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        private static readonly char[] s_invalidAccountChars = "\"/\\[]:;|=,+*?<>@".ToCharArray();

        private static readonly Dictionary<string, string> s_wellKnown = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { @"NT AUTHORITY\SYSTEM", "S-1-5-18" },
            { @"NT AUTHORITY\LOCAL SERVICE", "S-1-5-19" },
            { @"NT AUTHORITY\NETWORK SERVICE", "S-1-5-20" },
            { @"BUILTIN\Administrators", "S-1-5-32-544" },
            { @"BUILTIN\Users", "S-1-5-32-545" },
        };

        private readonly string m_sid;

        private ATSID(string a_sid, string a_name)
        {
            m_sid = a_sid;
            Name = a_name;
        }

        /// <summary>The account name as DOMAIN\account (the SID itself when the domain does not know it).</summary>
        public string Name { get; private set; }

        /// <summary>The domain the stand-in answers for.</summary>
        private static string Domain
        {
            get { return ATAppSettings.Get("ATSID.Domain", Environment.UserDomainName).Trim().ToUpperInvariant(); }
        }

        /// <summary>
        /// The SID of an account ("DOMAIN\account", "account@domain" or "account" of the stand-in's domain);
        /// null when the name is no account the domain knows.
        /// </summary>
        public static ATSID CreateFromName(string a_accountName)
        {
            string name = (a_accountName ?? string.Empty).Trim();
            string wellKnownName = s_wellKnown.Keys.FirstOrDefault(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));
            if (wellKnownName != null)
            {
                return new ATSID(s_wellKnown[wellKnownName], wellKnownName);
            }

            string domain = Domain;
            string account = name;
            int backslash = name.IndexOf('\\');
            int at = name.IndexOf('@');
            if (backslash >= 0)
            {
                domain = name.Substring(0, backslash).Trim();
                account = name.Substring(backslash + 1).Trim();
            }
            else if (at >= 0)
            {
                account = name.Substring(0, at).Trim();
                domain = name.Substring(at + 1).Split('.')[0].Trim();
            }

            if (account.Length == 0 || account.IndexOfAny(s_invalidAccountChars) >= 0 || !string.Equals(domain, Domain, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            string sid = FindInDirectory("sAMAccountName", account, "objectSid");
            return sid == null ? null : new ATSID(sid.ToUpperInvariant(), Domain + "\\" + account);
        }

        /// <summary>The SID given as text ("S-1-5-..."); its name is the one the domain knows.</summary>
        public static ATSID Create(string a_sid)
        {
            string sid = (a_sid ?? string.Empty).Trim();
            if (!s_sidPattern.IsMatch(sid))
            {
                throw new ATException(string.Format("'{0}' is not a security identifier.", a_sid));
            }

            string name = s_wellKnown.Where(w => string.Equals(w.Value, sid, StringComparison.OrdinalIgnoreCase)).Select(w => w.Key).FirstOrDefault();
            if (name == null)
            {
                string account = FindInDirectory("objectSid", sid, "sAMAccountName");
                name = account == null ? null : Domain + "\\" + account;
            }

            return new ATSID(sid.ToUpperInvariant(), name ?? sid.ToUpperInvariant());
        }

        public override string ToString()
        {
            return m_sid;
        }

        /// <summary>
        /// The property a_result of the directory's account whose a_property is a_value; null when the directory
        /// holds no such account. The directory's errors come as ATException.
        /// </summary>
        private static string FindInDirectory(string a_property, string a_value, string a_result)
        {
            string value = Regex.Replace(a_value, @"[\\*()\0]", m => "\\" + ((int)m.Value[0]).ToString("x2"));
            try
            {
                DirectoryEntry root = ATADServices.CreateRoot(ATADAccessTypes.LocalDomain, null, null, null);
                var searcher = new DirectorySearcher(root, string.Format("({0}={1})", a_property, value), new[] { a_result }, SearchScope.Subtree);
                try
                {
                    SearchResult result = searcher.FindOne();
                    return result == null || result.Properties[a_result].Count == 0 ? null : result.Properties[a_result][0].ToString();
                }
                finally
                {
                    ATADServices.Release(searcher, root);
                }
            }
            catch (Exception e)
            {
                throw new ATException(e.Message);
            }
        }
    }
}
