// Stand-in for the Atlas server: the STUN/TURN settings manager. The servers come from the
// appSetting "ATStunTurnSettingsManager.Servers": entries "TYPE|name|uri" (TYPE STUN or TURN,
// a leading '-' for a disabled one) joined by ';'; a plain installation has none.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using CALBEREL.Atlas.Config;

namespace CALBEREL.Atlas.StunTurn
{
    public class ATStunTurnSettingsManager
    {
        private readonly List<ATStunTurnSettings> m_settings;

        public static ATStunTurnSettingsManager Instance { get; } = new ATStunTurnSettingsManager();

        private ATStunTurnSettingsManager()
        {
            m_settings = ATAppSettings.Get("ATStunTurnSettingsManager.Servers", string.Empty)
                .Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(e => e.Split('|'))
                .Where(p => p.Length == 3)
                .Select(p => new ATStunTurnSettings
                {
                    Guid = StableGuid(p[0].Trim().TrimStart('-').ToUpperInvariant() + "|" + p[1].Trim()),
                    Type = (ATStunTurnType)Enum.Parse(typeof(ATStunTurnType), p[0].Trim().TrimStart('-'), true),
                    Enabled = !p[0].Trim().StartsWith("-", StringComparison.Ordinal),
                    Name = p[1].Trim(),
                    Uri = p[2].Trim(),
                })
                .ToList();
        }

        /// <summary>The servers of the kind, by name, each with whether it is enabled.</summary>
        public List<Tuple<ATStunTurnSettings, bool>> GetSettings(ATStunTurnType a_type, bool a_includeDisabled)
        {
            lock (m_settings)
            {
                return m_settings
                    .Where(s => s.Type == a_type && (a_includeDisabled || s.Enabled))
                    .OrderBy(s => s.Name, StringComparer.CurrentCultureIgnoreCase)
                    .Select(s => Tuple.Create(new ATStunTurnSettings { Guid = s.Guid, Name = s.Name, Type = s.Type, Uri = s.Uri, Enabled = s.Enabled }, s.Enabled))
                    .ToList();
            }
        }

        /// <summary>The same GUID for the same server in every run.</summary>
        private static ATGuid StableGuid(string a_key)
        {
            using (MD5 md5 = MD5.Create())
            {
                return new ATGuid(new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(a_key))));
            }
        }
    }
}
