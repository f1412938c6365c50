// Stand-in for the Atlas server: the users' virtual lines, directory objects (class
// "calberelAtlasTVirtualLine") below their users; the users' telephony data is kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.Telephony.Config
{
    public class ATTVirtualLineManager : IATTVirtualLineManager
    {
        public const string ObjectClass = "calberelAtlasTVirtualLine";

        private readonly Dictionary<ATGuid, ATTUserDataObjectSerial> m_userData = new Dictionary<ATGuid, ATTUserDataObjectSerial>();

        public static ATTVirtualLineManager Instance { get; } = new ATTVirtualLineManager();

        private ATTVirtualLineManager()
        {
        }

        public ATTVirtualLineObjectSerial GetNew()
        {
            return new ATTVirtualLineObjectSerial(ATGuid.NewGuid(), DateTime.Now);
        }

        public List<ATTVirtualLineObjectSerial> QueryByUser(ATGuid a_userGuid)
        {
            return ATDirectoryServices.GetChildObjects(a_userGuid, null, new[] { ObjectClass }, false)
                .Select(o => ((ATTVirtualLineObjectSerial)o.Data).Clone())
                .OrderBy(l => l.ChildIndex)
                .ToList();
        }

        public void Save(ATTVirtualLineObjectSerial a_line)
        {
            if (a_line.Guid == null || a_line.Guid.IsEmptyGuid)
            {
                throw new ArgumentException("A virtual line needs a GUID.");
            }

            if (!ATUserManager.Instance.UserExists(a_line.LineOwner))
            {
                throw new ATUserExceptionUserNotFound(a_line.LineOwner);
            }

            lock (m_userData)
            {
                if (!a_line.PrimaryLine.IsEmptyGuid)
                {
                    ATDirectoryObject user = ATDirectoryServices.GetChildObjects(ATDirectoryServices.ContainerRootGuid, null, new[] { ObjectClass }, true)
                        .Where(o => !o.ObjectGuid.Equals(a_line.Guid) && ((ATTVirtualLineObjectSerial)o.Data).PrimaryLine.Equals(a_line.PrimaryLine))
                        .Select(o => ATDirectoryServices.FindObject(o.ParentObjectGuid))
                        .FirstOrDefault();
                    if (user != null)
                    {
                        throw new ATException(string.Format("The line '{0}' is already used by '{1}'.", a_line.LineInfo, user.Name));
                    }
                }

                ATTVirtualLineObjectSerial stored = a_line.Clone();
                ATDirectoryServices.WriteObject(new ATDirectoryObject(stored.Guid, stored.LineOwner, ObjectClass) { Name = stored.Name, Data = stored });
            }
        }

        public void Delete(ATGuid a_lineGuid)
        {
            ATDirectoryObject entry = ATDirectoryServices.FindObject(a_lineGuid);
            if (entry != null && entry.IsOfClass(ObjectClass))
            {
                ATDirectoryServices.DeleteObject(a_lineGuid);
            }
        }

        public bool SyncPrimaryLine(ref ATTVirtualLineObjectSerial a_line, ATUserSerial a_user)
        {
            ATTPBXLineObjectSerial pbxLine = FindPBXLine(a_user == null ? null : a_user.TelephoneNumber);
            if (pbxLine == null)
            {
                return false;
            }

            a_line.PrimaryLine = new ATGuid(pbxLine.Guid);
            a_line.LineInfo = pbxLine.LineAddress ?? string.Empty;
            FormatName(ref a_line, a_user);
            return true;
        }

        public void FormatName(ref ATTVirtualLineObjectSerial a_line, ATUserSerial a_user)
        {
            ATTPBXLineObjectSerial pbxLine = a_line.PrimaryLine.IsEmptyGuid ? null : GetPBXLine(a_line.PrimaryLine);
            string address = pbxLine == null ? a_line.LineInfo ?? string.Empty : pbxLine.LineAddress ?? string.Empty;
            string lineName = pbxLine == null ? address : pbxLine.Name ?? address;
            string userName = a_user == null ? string.Empty : ATUserManager.Instance.UserGetName(a_user, false, false);
            switch (ATConfigFile.LineDisplayName)
            {
                case ATLineDisplayNames.LineAndLineNameWithoutInt:
                    a_line.Name = string.Equals(address, lineName, StringComparison.OrdinalIgnoreCase) ? address : (address + " " + lineName).Trim();
                    break;
                case ATLineDisplayNames.LineNameFromUserWithoutInt:
                    a_line.Name = string.IsNullOrEmpty(userName) ? address : string.IsNullOrEmpty(address) ? userName : string.Format("{0} ({1})", userName, address);
                    break;
                default:
                    a_line.Name = lineName;
                    break;
            }
        }

        public ATTUserDataObjectSerial GetUserData(ATGuid a_userGuid)
        {
            lock (m_userData)
            {
                ATTUserDataObjectSerial data;
                return m_userData.TryGetValue(a_userGuid, out data) ? data.Clone() : new ATTUserDataObjectSerial(a_userGuid);
            }
        }

        public void ModifyUserData(ref ATTUserDataObjectSerial a_userData)
        {
            if (!ATUserManager.Instance.UserExists(a_userData.UserGuid))
            {
                throw new ATUserExceptionUserNotFound(a_userData.UserGuid);
            }

            lock (m_userData)
            {
                m_userData[a_userData.UserGuid] = a_userData.Clone();
            }
        }

        public void RemoveUser(ATGuid a_userGuid)
        {
            foreach (ATTVirtualLineObjectSerial line in QueryByUser(a_userGuid))
            {
                Delete(line.Guid);
            }

            lock (m_userData)
            {
                m_userData.Remove(a_userGuid);
            }

            CALBEREL.Atlas.Telephony.Config.MXP.TMXPCertManager.Instance.RemoveUser(a_userGuid);
        }

        /// <summary>The kind of line behind the virtual line: a mobile line of a Mobile Control PBX, a PBX line or none.</summary>
        public ATTUserLineTypes GetLineType(ATGuid a_virtualLineGuid)
        {
            ATDirectoryObject entry = a_virtualLineGuid == null ? null : ATDirectoryServices.FindObject(a_virtualLineGuid);
            if (entry == null || !entry.IsOfClass(ObjectClass))
            {
                throw new ArgumentException(string.Format("The virtual line '{0}' does not exist.", a_virtualLineGuid));
            }

            var line = (ATTVirtualLineObjectSerial)entry.Data;
            ATTPBXLineObjectSerial pbxLine = line.PrimaryLine.IsEmptyGuid ? null : GetPBXLine(line.PrimaryLine);
            if (pbxLine == null)
            {
                return ATTUserLineTypes.None;
            }

            return GetPBXType(pbxLine.PBXGuid) == ATTPBXType.InterOpMXP ? ATTUserLineTypes.MXPLine : ATTUserLineTypes.PBXLine;
        }

        /// <summary>The type of the PBX; Unknown when there is none.</summary>
        public ATTPBXType GetPBXType(ATGuid a_pbxGuid)
        {
            ATDirectoryObject entry = a_pbxGuid == null || a_pbxGuid.IsEmptyGuid ? null : ATDirectoryServices.FindObject(a_pbxGuid);
            return entry != null && entry.Data is ATTPBXObjectSerial pbx ? pbx.PBXType : ATTPBXType.Unknown;
        }

        /// <summary>The PBX line with the GUID; null when there is none.</summary>
        public ATTPBXLineObjectSerial GetPBXLine(ATGuid a_lineGuid)
        {
            return ATTPBXLineManager.Instance.Query(ATTPBXLineQueryParam.GetLinesFromPBX, a_lineGuid.ToString())
                .Cast<ATTPBXLineObjectSerial>()
                .FirstOrDefault(l => l.Guid.Equals(a_lineGuid));
        }

        /// <summary>
        /// The PBX line whose call number is the given one: the same digits, or the user's number ends with the
        /// line's extension; null when there is none.
        /// </summary>
        public ATTPBXLineObjectSerial FindPBXLine(string a_callNumber)
        {
            string digits = Digits(a_callNumber);
            if (digits.Length == 0)
            {
                return null;
            }

            List<ATTPBXLineObjectSerial> lines = ATTPBXLineManager.Instance.Query(ATTPBXLineQueryParam.LINES_ALL, string.Empty).Cast<ATTPBXLineObjectSerial>().ToList();
            return lines.FirstOrDefault(l => Digits(l.LineAddress) == digits)
                ?? lines.Where(l => Digits(l.LineAddress).Length > 0 && digits.EndsWith(Digits(l.LineAddress), StringComparison.Ordinal))
                    .OrderByDescending(l => Digits(l.LineAddress).Length)
                    .FirstOrDefault();
        }

        private static string Digits(string a_number)
        {
            return new string((a_number ?? string.Empty).Where(char.IsDigit).ToArray());
        }
    }
}
