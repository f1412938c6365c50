// Stand-in for the Atlas server: a Windows security identifier (SID) and its account name. The
// stand-in's domain (appSetting "ATSID.Domain", default this machine's domain) answers every
// well-formed account name of its own with a SID formed from the name; no call reaches a real
// domain controller. SIDs it handed out are turned back into their names.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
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

        /// <summary>The names of the SIDs handed out so far (SID → DOMAIN\account).</summary>
        private static readonly Dictionary<string, string> s_names = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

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

            string canonical = Domain + "\\" + account;
            string sid = FormSid(Domain, account);
            lock (s_names)
            {
                s_names[sid] = canonical;
            }

            return new ATSID(sid, canonical);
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
                lock (s_names)
                {
                    s_names.TryGetValue(sid, out name);
                }
            }

            return new ATSID(sid.ToUpperInvariant(), name ?? sid.ToUpperInvariant());
        }

        public override string ToString()
        {
            return m_sid;
        }

        /// <summary>S-1-5-21-a-b-c-rid: a, b, c from the domain, the RID from the account (case-insensitive).</summary>
        private static string FormSid(string a_domain, string a_account)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] domainHash = md5.ComputeHash(Encoding.UTF8.GetBytes(a_domain.ToUpperInvariant()));
                byte[] accountHash = md5.ComputeHash(Encoding.UTF8.GetBytes(a_domain.ToUpperInvariant() + "\\" + a_account.ToUpperInvariant()));
                uint rid = 1000 + BitConverter.ToUInt32(accountHash, 0) % 1000000000;
                return string.Format("S-1-5-21-{0}-{1}-{2}-{3}", BitConverter.ToUInt32(domainHash, 0), BitConverter.ToUInt32(domainHash, 4), BitConverter.ToUInt32(domainHash, 8), rid);
            }
        }
    }
}
