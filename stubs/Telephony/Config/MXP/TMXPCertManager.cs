// Stand-in for the Atlas server: the certificates of the users' mobile lines that the Mobile Control
// (MXP) PBXs issue, kept in memory. A certificate is issued with a TAN for a user and an MXP PBX; the
// PBX (a plain stand-in) reports what the device did with it (SetState).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.Telephony.Config.MXP
{
    public class TMXPCertManager
    {
        private readonly Dictionary<ATGuid, TMXPCertItem> m_certs = new Dictionary<ATGuid, TMXPCertItem>();

        public static TMXPCertManager Instance { get; } = new TMXPCertManager();

        private TMXPCertManager()
        {
        }

        /// <summary>
        /// Issues a certificate for the user at the Mobile Control PBX: a new TAN, valid for the PBX's
        /// CertExpirationDays; the certificate waits for the device to fetch it.
        /// </summary>
        public TMXPCertItem IssueCert(ATGuid a_userGuid, ATGuid a_pbxGuid)
        {
            if (a_userGuid == null || !ATUserManager.Instance.UserExists(a_userGuid))
            {
                throw new ATUserExceptionUserNotFound(a_userGuid);
            }

            ATTPBXObjectSerial pbx = GetMobilePBX(a_pbxGuid);
            if (pbx == null)
            {
                throw new ArgumentException(string.Format("'{0}' is no Mobile Control PBX.", a_pbxGuid));
            }

            var item = new TMXPCertItem
            {
                ATUser = new ATGuid(a_userGuid),
                ATPBX = new ATGuid(pbx.Guid),
                ATState = ATTMXPCertState.available,
                TAN = NewTan(),
                ATTANExpired = DateTime.Today.AddDays(Math.Max(1, pbx.CertExpirationDays)),
            };

            lock (m_certs)
            {
                m_certs[item.ATGuid] = item;
                return item.Clone();
            }
        }

        /// <summary>The PBX reports the state of the certificate (fetched, installed, revoked, ...).</summary>
        public void SetState(ATGuid a_certGuid, ATTMXPCertState a_state)
        {
            lock (m_certs)
            {
                TMXPCertItem item;
                if (a_certGuid == null || !m_certs.TryGetValue(a_certGuid, out item))
                {
                    throw new ArgumentException(string.Format("The certificate '{0}' does not exist.", a_certGuid));
                }

                item.ATState = a_state;
            }
        }

        /// <summary>The certificates of the PBX (null: all PBXs) in the state (null: all states), by expiry date.</summary>
        public List<TMXPCertItem> Query(ATGuid a_pbxGuid, ATTMXPCertState? a_state)
        {
            lock (m_certs)
            {
                return m_certs.Values
                    .Where(c => a_pbxGuid == null || a_pbxGuid.IsEmptyGuid || c.ATPBX == a_pbxGuid)
                    .Where(c => !a_state.HasValue || c.ATState == a_state.Value)
                    .OrderBy(c => c.ATTANExpired)
                    .Select(c => c.Clone())
                    .ToList();
            }
        }

        /// <summary>
        /// Brings the states up to date: a certificate that the device has not fetched by the TAN's expiry date
        /// (requested or available) is expired. Only the PBX's or the user's certificates when one is given.
        /// </summary>
        public void UpdateStatus(ATGuid a_pbxGuid, ATGuid a_userGuid)
        {
            lock (m_certs)
            {
                foreach (TMXPCertItem item in m_certs.Values
                    .Where(c => a_pbxGuid == null || a_pbxGuid.IsEmptyGuid || c.ATPBX == a_pbxGuid)
                    .Where(c => a_userGuid == null || a_userGuid.IsEmptyGuid || c.ATUser == a_userGuid))
                {
                    if ((item.ATState == ATTMXPCertState.requested || item.ATState == ATTMXPCertState.available) && item.ATTANExpired < DateTime.Today)
                    {
                        item.ATState = ATTMXPCertState.expired;
                    }
                }
            }
        }

        /// <summary>Deletes the certificates; the GUIDs that name no certificate are handed back.</summary>
        public List<ATGuid> Clear(IEnumerable<ATGuid> a_certGuids)
        {
            var unknown = new List<ATGuid>();
            lock (m_certs)
            {
                foreach (ATGuid guid in a_certGuids ?? Enumerable.Empty<ATGuid>())
                {
                    if (guid == null || !m_certs.Remove(guid))
                    {
                        unknown.Add(guid);
                    }
                }
            }

            return unknown;
        }

        /// <summary>Deletes the certificates of a removed user.</summary>
        public void RemoveUser(ATGuid a_userGuid)
        {
            lock (m_certs)
            {
                foreach (ATGuid guid in m_certs.Values.Where(c => c.ATUser == a_userGuid).Select(c => c.ATGuid).ToList())
                {
                    m_certs.Remove(guid);
                }
            }
        }

        /// <summary>The Mobile Control PBX with the GUID; null when there is none.</summary>
        public static ATTPBXObjectSerial GetMobilePBX(ATGuid a_pbxGuid)
        {
            ATDirectoryObject entry = a_pbxGuid == null || a_pbxGuid.IsEmptyGuid ? null : ATDirectoryServices.FindObject(a_pbxGuid);
            ATTPBXObjectSerial pbx = entry == null ? null : entry.Data as ATTPBXObjectSerial;
            return pbx != null && pbx.PBXType == ATTPBXType.InterOpMXP ? pbx : null;
        }

        private static string NewTan()
        {
            var bytes = new byte[4];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(bytes);
            }

            return (BitConverter.ToUInt32(bytes, 0) % 100000000).ToString("D8");
        }
    }
}
