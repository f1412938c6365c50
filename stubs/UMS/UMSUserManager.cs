// Stand-in for the Atlas server: the UMS module's user manager; it keeps its per-user data (the
// user, its fax, SMS and voicemail settings and its voicemail PIN) in memory.
using System;
using System.Collections.Generic;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.UMS
{
    [ATHostObject("UMSUserManager")]
    public class UMSUserManager : ATModuleUserData, IUMSUserManager
    {
        /// <summary>The storage type of the server's own message store.</summary>
        public const string StorageTypeMessageStore = "MessageStore";

        public static UMSUserManager Instance { get; } = new UMSUserManager();

        public void QueryUserSettings(ATGuid a_userGuid, ref int a_syncType, ref string a_storageType, ref int a_chatAllowCall, ref string a_storageTypeParam)
        {
            lock (this)
            {
                UMSUserData data = GetData(a_userGuid, false) ?? new UMSUserData();
                a_syncType = data.SyncType;
                a_storageType = data.StorageType;
                a_chatAllowCall = data.ChatAllowCall;
                a_storageTypeParam = data.StorageTypeParam;
            }
        }

        public void UserRemoved(ATGuid a_userGuid)
        {
            RemoveUserData(a_userGuid);
        }

        public void UserNew(ATGuid a_userGuid, ATUserSerial a_user)
        {
            lock (this)
            {
                UMSUserData data = GetData(a_userGuid, true);
                data.User = a_user == null ? null : a_user.Clone();
            }
        }

        public void UserChanged(ATUserSerial a_userOld, ATUserSerial a_userNew)
        {
            lock (this)
            {
                UMSUserData data = GetData(a_userNew.ObjectGuid, true);
                data.User = a_userNew.Clone();
            }
        }

        /// <summary>Takes over the user's new place from the user manager.</summary>
        public void UserMoved(ATGuid a_userGuid)
        {
            lock (this)
            {
                UMSUserData data = GetData(a_userGuid, true);
                data.User = ATUserManager.Instance.UserGet(a_userGuid, ATUserIncludeFlag.Basic, true, ATUserIncludeFlag.None);
            }
        }

        public void ChangeVoiceMailPIN(ATGuid a_userGuid, string a_pin)
        {
            lock (this)
            {
                GetData(a_userGuid, true).VoiceMailPin = string.IsNullOrEmpty(a_pin) ? null : a_pin;
            }
        }

        public void DeleteVoiceMailPIN(List<ATGuid> a_userGuids, Action<IEnumerable<ATGuid>> a_done)
        {
            var done = new List<ATGuid>();
            lock (this)
            {
                foreach (ATGuid userGuid in a_userGuids ?? new List<ATGuid>())
                {
                    UMSUserData data = GetData(userGuid, false);
                    if (data != null)
                    {
                        data.VoiceMailPin = null;
                    }

                    done.Add(userGuid);
                }
            }

            a_done?.Invoke(done);
        }

        public UMSUserConfigFaxSerial QueryFax(ATGuid a_userGuid, bool a_withInherited)
        {
            lock (this)
            {
                UMSUserData data = GetData(a_userGuid, false);
                return data != null && data.Fax != null ? data.Fax.Clone() : new UMSUserConfigFaxSerial { UserGuid = a_userGuid };
            }
        }

        public UMSUserConfigSMSSerial QuerySms(ATGuid a_userGuid)
        {
            lock (this)
            {
                UMSUserData data = GetData(a_userGuid, false);
                return data != null && data.Sms != null ? data.Sms.Clone() : new UMSUserConfigSMSSerial { UserGuid = a_userGuid };
            }
        }

        public UMSUserConfigVoiceMailSerial QueryVoiceMail(ATGuid a_userGuid)
        {
            lock (this)
            {
                UMSUserData data = GetData(a_userGuid, false);
                return data != null && data.VoiceMail != null ? data.VoiceMail.Clone() : new UMSUserConfigVoiceMailSerial { UserGuid = a_userGuid };
            }
        }

        public List<ATGuid> GetVoicemailUsersViolatePINPolicy(string a_filter)
        {
            string filter = (a_filter ?? string.Empty).Trim();
            PINPolicyResult wanted = PINPolicyResult.Ok;
            if (filter.Length > 0 && filter != "*" && (!Enum.TryParse(filter, true, out wanted) || wanted == PINPolicyResult.Ok))
            {
                throw new UMSException(string.Format("'{0}' is no category of the PIN policy.", a_filter));
            }

            var result = new List<ATGuid>();
            foreach (ATUserSerial user in ATUserManager.Instance.UserGetAll(ATUserIncludeFlag.Basic))
            {
                string pin;
                lock (this)
                {
                    UMSUserData data = GetData(user.ObjectGuid, false);
                    pin = data == null ? null : data.VoiceMailPin;
                }

                if (pin == null)
                {
                    continue;
                }

                string text = string.Empty;
                PINPolicyResult check = UMSPhoneAccessManager.Instance.CheckPINPolicy(pin, user.ObjectGuid, ref text);
                if (check != PINPolicyResult.Ok && (wanted == PINPolicyResult.Ok || check == wanted))
                {
                    result.Add(new ATGuid(user.ObjectGuid));
                }
            }

            return result;
        }

        public void Modify(UMSUserConfigFaxSerial a_config, bool a_notify)
        {
            lock (this)
            {
                GetExistingUserData(a_config.UserGuid).Fax = a_config.Clone();
            }
        }

        public void Modify(UMSUserConfigSMSSerial a_config, bool a_notify)
        {
            lock (this)
            {
                GetExistingUserData(a_config.UserGuid).Sms = a_config.Clone();
            }
        }

        public void Modify(UMSUserConfigVoiceMailSerial a_config, bool a_notify)
        {
            lock (this)
            {
                GetExistingUserData(a_config.UserGuid).VoiceMail = a_config.Clone();
            }
        }

        private UMSUserData GetData(ATGuid a_userGuid, bool a_create)
        {
            var data = GetUserData(a_userGuid) as UMSUserData;
            if (data == null && a_create)
            {
                data = new UMSUserData();
                SetUserData(a_userGuid, data);
            }

            return data;
        }

        /// <summary>The data of a user the user manager knows; settings of unknown users are refused.</summary>
        private UMSUserData GetExistingUserData(ATGuid a_userGuid)
        {
            if (a_userGuid == null || !ATUserManager.Instance.UserExists(a_userGuid))
            {
                throw new UMSException(string.Format("The user '{0}' is unknown to the UMS.", a_userGuid));
            }

            return GetData(a_userGuid, true);
        }
    }
}
