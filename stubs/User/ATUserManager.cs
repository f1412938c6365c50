// Stand-in for the Atlas server: keeps the users in the directory (object class "user").
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Container;

namespace CALBEREL.Atlas.User
{
    [ATHostObject(ATLoaderServices.ObjectNameUserManager)]
    public partial class ATUserManager : IATUserManager
    {
        public const string ObjectClass = "user";

        private readonly object m_userLock = new object();

        public static ATUserManager Instance { get; } = new ATUserManager();

        private ATUserManager()
        {
            ATDirectoryServices.CreateContainer(ContainerBranchesGuid, ATDirectoryServices.ContainerRootGuid, "Organization");
            CreateBuiltinObjects();
        }

        public ATUserSerial UserGet(ATGuid a_guid, ATUserIncludeFlag a_include, bool a_throwIfMissing, ATUserIncludeFlag a_exclude)
        {
            ATDirectoryObject entry = ATDirectoryServices.FindObject(a_guid);
            if (entry == null || !entry.IsOfClass(ObjectClass))
            {
                throw new ATUserExceptionUserNotFound(a_guid);
            }

            // the manager never hands a password out
            ATUserSerial user = ((ATUserSerial)entry.Data).Clone();
            user.Password = null;
            return user;
        }

        public void UserDelete(ATGuid a_guid, bool a_keepData)
        {
            ATUserSerial user = UserGet(a_guid, ATUserIncludeFlag.Basic, true, ATUserIncludeFlag.None);
            if (!user.AllowDelete)
            {
                throw new InvalidOperationException(string.Format("The user '{0}' may not be deleted.", user.AccountName));
            }

            ATDirectoryServices.DeleteObject(a_guid);
        }

        public ATUserPasswordComplexity GetPasswordComplexity(ATGuid a_guid)
        {
            ATDirectoryObject entry = ATDirectoryServices.FindObject(a_guid);
            return entry != null && entry.Data is ATUserSerial user ? user.PasswordComplexity : ATUserPasswordComplexity.None;
        }

        public string UserGetConfigGroupPath(ATGuid a_userGuid)
        {
            ATUserSerial user = UserGet(a_userGuid, ATUserIncludeFlag.Basic, true, ATUserIncludeFlag.None);
            return GetPath(user.ParentObjectGuid);
        }

        /// <summary>"First Last" or "Last, First", with the account name in brackets if wanted; the account name when the user has no name.</summary>
        public string UserGetName(ATUserSerial a_user, bool a_lastNameFirst, bool a_withAccountName)
        {
            string first = (a_user.FirstName ?? string.Empty).Trim();
            string last = (a_user.LastName ?? string.Empty).Trim();
            string name = a_lastNameFirst && first.Length > 0 && last.Length > 0 ? last + ", " + first : (first + " " + last).Trim();
            if (name.Length == 0)
            {
                return a_user.AccountName ?? string.Empty;
            }

            return a_withAccountName && !string.IsNullOrEmpty(a_user.AccountName) ? name + " (" + a_user.AccountName + ")" : name;
        }

        public System.Collections.Generic.List<CALBEREL.Atlas.Visualization.ATVisualListItem> GetUserRelationshipTypes(System.Collections.Generic.List<ATUserRelationshipType> a_types)
        {
            var result = new System.Collections.Generic.List<CALBEREL.Atlas.Visualization.ATVisualListItem>();
            foreach (ATUserRelationshipType type in a_types ?? new System.Collections.Generic.List<ATUserRelationshipType>())
            {
                if (!result.Exists(i => i.Key == type.ToString()))
                {
                    result.Add(new CALBEREL.Atlas.Visualization.ATVisualListItem(type.ToString(), RelationshipTypeName(type), false));
                }
            }

            return result;
        }

        private static string RelationshipTypeName(ATUserRelationshipType a_type)
        {
            switch (a_type)
            {
                case ATUserRelationshipType.Colleague: return "Colleague";
                case ATUserRelationshipType.TeamMember: return "Team member";
                case ATUserRelationshipType.Assistant: return "Assistant";
                case ATUserRelationshipType.Supervisor: return "Supervisor";
                case ATUserRelationshipType.External: return "External contact";
                default: return "No relationship";
            }
        }

        #region create, read, save

        public bool UserExists(ATGuid a_guid)
        {
            return FindUserEntry(a_guid) != null;
        }

        public bool UserExists(ATGuid a_guid, ATUserIncludeFlag a_include, bool a_throwIfMissing, ATUserIncludeFlag a_exclude)
        {
            bool exists = UserExists(a_guid);
            if (!exists && a_throwIfMissing)
            {
                throw new ATUserExceptionUserNotFound(a_guid);
            }

            return exists;
        }

        /// <summary>A new, not yet saved user below the parent; the GUID is the given one (a new one when empty).</summary>
        public ATUserSerial UserGetNew(ATGuid a_parentGuid, ATGuid a_userGuid)
        {
            return new ATUserSerial
            {
                ObjectGuid = a_userGuid == null || a_userGuid.IsEmptyGuid ? ATGuid.NewGuid() : new ATGuid(a_userGuid),
                ParentObjectGuid = a_parentGuid == null ? ATGuid.EmptyGuid() : new ATGuid(a_parentGuid),
            };
        }

        /// <summary>
        /// Saves a new user below the parent (a branch stands for its default config group). The account name
        /// must be unique and the password must meet the complexity the config group demands.
        /// </summary>
        public ATGuid UserCreate(ATGuid a_parentGuid, ATUserSerial a_user)
        {
            ATGuid parentGuid = ResolveUserParent(a_parentGuid);
            lock (m_userLock)
            {
                CheckAccountNameUnique(a_user.AccountName, null);
                CheckPasswordComplexity(parentGuid, a_user.Password);

                ATUserSerial stored = a_user.Clone();
                if (stored.ObjectGuid == null || stored.ObjectGuid.IsEmptyGuid || ATDirectoryServices.ObjectExists(stored.ObjectGuid))
                {
                    stored.ObjectGuid = ATGuid.NewGuid();
                }

                stored.ParentObjectGuid = parentGuid;
                stored.Password = a_user.Password ?? string.Empty;
                stored.PasswordComplexity = ATPasswordGenerator.GetComplexity(stored.Password);
                stored.ModifyTimeStamp = Now;
                WriteUser(stored);
                return new ATGuid(stored.ObjectGuid);
            }
        }

        /// <summary>
        /// Saves the changed fields of a user. Password, its complexity, the parent and the authentication lock stay
        /// as stored (they have calls of their own). A user that was changed after a_user was read is refused.
        /// </summary>
        public void UserSave(ATUserSerial a_user, ATUserSaveFlag a_flags)
        {
            lock (m_userLock)
            {
                ATUserSerial stored = GetStoredUser(a_user.ObjectGuid);
                if (a_user.ModifyTimeStamp != DateTime.MinValue && Truncate(a_user.ModifyTimeStamp) != Truncate(stored.ModifyTimeStamp))
                {
                    throw new ATUserExceptionDirObjectModified(UserGetName(stored, false, true));
                }

                CheckAccountNameUnique(a_user.AccountName, stored.ObjectGuid);

                ATUserSerial saved = a_user.Clone();
                saved.ObjectGuid = stored.ObjectGuid;
                saved.ParentObjectGuid = stored.ParentObjectGuid;
                saved.Password = stored.Password;
                saved.PasswordComplexity = stored.PasswordComplexity;
                saved.AllowDelete = stored.AllowDelete;
                saved.AuthUserLocked = stored.AuthUserLocked;
                saved.AuthUserUnlockDateTime = stored.AuthUserUnlockDateTime;
                if (string.IsNullOrEmpty(saved.ObjectName))
                {
                    saved.ObjectName = stored.ObjectName;
                }

                if ((a_flags & ATUserSaveFlag.OnlyActive) != 0 && (a_flags & ATUserSaveFlag.UpdateVipField) == 0)
                {
                    saved.RelationshipRole = (saved.RelationshipRole & ~ATUserRelationshipRole.Vip) | (stored.RelationshipRole & ATUserRelationshipRole.Vip);
                }

                saved.ModifyTimeStamp = Now;
                WriteUser(saved);
                a_user.ModifyTimeStamp = saved.ModifyTimeStamp;
            }
        }

        /// <summary>Moves the user below the destination (a branch stands for its default config group).</summary>
        public void UserMove(ATGuid a_destinationGuid, ATGuid a_userGuid)
        {
            ATGuid parentGuid = ResolveUserParent(a_destinationGuid);
            ChangeUser(a_userGuid, u => u.ParentObjectGuid = parentGuid);
        }

        public string UserGetName(ATGuid a_userGuid)
        {
            return UserGetName(a_userGuid, true);
        }

        /// <summary>The name of the user (see UserGetName(ATUserSerial, ...)); empty when the user does not exist.</summary>
        public string UserGetName(ATGuid a_guid, bool a_lastNameFirst)
        {
            ATDirectoryObject entry = FindUserEntry(a_guid);
            return entry == null ? string.Empty : UserGetName((ATUserSerial)entry.Data, a_lastNameFirst, false);
        }

        #endregion

        #region lock

        /// <summary>Locks the user (lock by an administrator) with the given reason.</summary>
        public void UserSetInterlock(ATGuid a_guid, string a_description)
        {
            ChangeUser(a_guid, u =>
            {
                u.Interlock = true;
                u.InterlockDescr = a_description ?? string.Empty;
            });
        }

        /// <summary>Unlocks the user: the administrator's lock and the lock after failed logins.</summary>
        public void UserResetInterlock(ATGuid a_guid)
        {
            ChangeUser(a_guid, u =>
            {
                u.Interlock = false;
                u.InterlockDescr = string.Empty;
                u.AuthUserLocked = false;
                u.AuthUserUnlockDateTime = DateTime.MinValue;
            });
        }

        #endregion

        #region password

        /// <summary>Sets the user's password; it must meet the complexity the user's config group demands.</summary>
        public void UserResetPassword(ATGuid a_guid, string a_password)
        {
            ATUserSerial user = GetStoredUser(a_guid);
            CheckPasswordComplexity(user.ParentObjectGuid, a_password);
            ChangeUser(a_guid, u =>
            {
                u.Password = a_password ?? string.Empty;
                u.PasswordComplexity = ATPasswordGenerator.GetComplexity(u.Password);
            });
        }

        /// <summary>Gives each existing user a new random password; a_done gets the users that were reset.</summary>
        public void UserResetPassword(List<ATGuid> a_guids, Action<IEnumerable<ATGuid>> a_done)
        {
            var done = new List<ATGuid>();
            foreach (ATGuid guid in a_guids ?? new List<ATGuid>())
            {
                ATDirectoryObject entry = FindUserEntry(guid);
                if (entry == null)
                {
                    continue;
                }

                ATUserPasswordComplexity required = GetRequiredPasswordComplexity(guid);
                string password = ATPasswordGenerator.CreatePassword(required > ATUserPasswordComplexity.Low ? required : ATUserPasswordComplexity.Low, 8);
                ChangeUser(guid, u =>
                {
                    u.Password = password;
                    u.PasswordComplexity = ATPasswordGenerator.GetComplexity(password);
                });
                done.Add(guid);
            }

            a_done?.Invoke(done);
        }

        public string UserGetPassword(ATGuid a_guid)
        {
            return GetStoredUser(a_guid).Password ?? string.Empty;
        }

        /// <summary>The hash of the user's password; hash type 0: MD5 of the password's UTF-16 bytes.</summary>
        public byte[] UserGetPasswordHash(ATGuid a_guid, int a_hashType)
        {
            if (a_hashType != 0)
            {
                throw new ArgumentOutOfRangeException("a_hashType", a_hashType, "Only hash type 0 (MD5) is known.");
            }

            using (MD5 md5 = MD5.Create())
            {
                return md5.ComputeHash(Encoding.Unicode.GetBytes(UserGetPassword(a_guid)));
            }
        }

        public byte[] UserGetPasswordHash(ATGuid a_guid, UserIdType a_idType)
        {
            return UserGetPasswordHash(a_guid, (int)a_idType);
        }

        /// <summary>
        /// The password complexity the config group demands (for a user: its config group; for a branch: its
        /// default config group), taken from the group's password-complexity template.
        /// </summary>
        public ATUserPasswordComplexity GetRequiredPasswordComplexity(ATGuid a_objectOrContainerGuid)
        {
            ATDirectoryObject entry = ATDirectoryServices.FindObject(a_objectOrContainerGuid);
            if (entry != null && entry.Data is ATUserSerial user)
            {
                entry = ATDirectoryServices.FindObject(user.ParentObjectGuid);
            }

            if (entry != null && entry.Data is ATBranch branch && !branch.GuidConfigGroupDefault.IsEmptyGuid)
            {
                entry = ATDirectoryServices.FindObject(branch.GuidConfigGroupDefault) ?? entry;
            }

            ATConfigGroup group = entry == null ? null : entry.Data as ATConfigGroup;
            if (group == null || group.GuidPasswordComplexity == null || group.GuidPasswordComplexity.IsEmptyGuid)
            {
                return ATUserPasswordComplexity.None;
            }

            return GetPasswordComplexityTemplate(group.GuidPasswordComplexity).Complexity;
        }

        #endregion

        #region private

        private static DateTime Now => Truncate(DateTime.UtcNow);

        private static DateTime Truncate(DateTime a_time)
        {
            return new DateTime(a_time.Ticks - a_time.Ticks % TimeSpan.TicksPerMillisecond, DateTimeKind.Utc);
        }

        private static ATDirectoryObject FindUserEntry(ATGuid a_guid)
        {
            ATDirectoryObject entry = a_guid == null ? null : ATDirectoryServices.FindObject(a_guid);
            return entry != null && entry.IsOfClass(ObjectClass) && entry.Data is ATUserSerial ? entry : null;
        }

        /// <summary>The stored user itself (with its password), not a copy.</summary>
        private static ATUserSerial GetStoredUser(ATGuid a_guid)
        {
            ATDirectoryObject entry = FindUserEntry(a_guid);
            if (entry == null)
            {
                throw new ATUserExceptionUserNotFound(a_guid);
            }

            return (ATUserSerial)entry.Data;
        }

        /// <summary>Changes a copy of the stored user and writes it with a new time stamp.</summary>
        private void ChangeUser(ATGuid a_guid, Action<ATUserSerial> a_change)
        {
            lock (m_userLock)
            {
                ATUserSerial user = GetStoredUser(a_guid).Clone();
                a_change(user);
                user.ModifyTimeStamp = Now;
                WriteUser(user);
            }
        }

        private void WriteUser(ATUserSerial a_user)
        {
            var entry = new ATDirectoryObject(a_user.ObjectGuid, a_user.ParentObjectGuid, ObjectClass)
            {
                Name = string.IsNullOrEmpty(a_user.ObjectName) ? UserGetName(a_user, true, false) : a_user.ObjectName,
                Description = a_user.Description,
                Data = a_user,
            };
            ATDirectoryServices.WriteObject(entry);
        }

        /// <summary>The container that takes the users: an existing object; a branch stands for its default config group.</summary>
        private static ATGuid ResolveUserParent(ATGuid a_parentGuid)
        {
            ATDirectoryObject parent = a_parentGuid == null ? null : ATDirectoryServices.FindObject(a_parentGuid);
            if (parent == null || parent.Data is ATUserSerial)
            {
                throw new ATDirectoryUnknownObjectException(a_parentGuid);
            }

            if (parent.Data is ATBranch branch && !branch.GuidConfigGroupDefault.IsEmptyGuid && ATDirectoryServices.ObjectExists(branch.GuidConfigGroupDefault))
            {
                return new ATGuid(branch.GuidConfigGroupDefault);
            }

            return new ATGuid(parent.ObjectGuid);
        }

        private static void CheckAccountNameUnique(string a_accountName, ATGuid a_ownGuid)
        {
            if (string.IsNullOrWhiteSpace(a_accountName))
            {
                return;
            }

            bool taken = ATDirectoryServices.GetChildObjects(ATDirectoryServices.ContainerRootGuid, null, new[] { ObjectClass }, true)
                .Any(o => o.Data is ATUserSerial u
                    && (a_ownGuid == null || !u.ObjectGuid.Equals(a_ownGuid))
                    && string.Equals((u.AccountName ?? string.Empty).Trim(), a_accountName.Trim(), StringComparison.OrdinalIgnoreCase));
            if (taken)
            {
                throw new ATDirectoryNotUniqueException(a_accountName);
            }
        }

        private void CheckPasswordComplexity(ATGuid a_containerGuid, string a_password)
        {
            ATUserPasswordComplexity required = GetRequiredPasswordComplexity(a_containerGuid);
            if (ATPasswordGenerator.GetComplexity(a_password) < required)
            {
                throw new ATUserExceptionPasswordComplexity(required);
            }
        }

        /// <summary>The internal branch with its config groups and the built-in users, present from the start.</summary>
        private void CreateBuiltinObjects()
        {
            var internalBranch = new ATBranch
            {
                ObjectGuid = ATServices.InternalBranchGuid,
                ParentObjectGuid = ContainerBranchesGuid,
                GuidBranch = ATServices.InternalBranchGuid,
                Name = "Internal",
                IsInternal = true,
                GuidConfigGroupDefault = new ATGuid("00000000-0000-0000-0000-000000000223"),
            };
            ATDirectoryServices.WriteObject(new ATDirectoryObject(internalBranch.ObjectGuid, internalBranch.ParentObjectGuid, ObjectClassBranch) { Name = internalBranch.Name, Data = internalBranch });

            // the built-in users live in the internal branch's default config group
            foreach (var group in new[] { new { Guid = internalBranch.GuidConfigGroupDefault, Name = "Default" }, new { Guid = ATServices.WebMeetingDefaultGroupGuid, Name = "WebMeeting" }, new { Guid = ATServices.FederationExtDefaultGroupGuid, Name = "FederationExt" } })
            {
                var configGroup = new ATConfigGroup { ObjectGuid = group.Guid, ParentObjectGuid = internalBranch.ObjectGuid, GuidBranch = internalBranch.ObjectGuid, Name = group.Name };
                configGroup.Type = group.Guid.Equals(internalBranch.GuidConfigGroupDefault) ? ATConfigGroup.TypeDefault : configGroup.Type;
                ATDirectoryServices.WriteObject(new ATDirectoryObject(configGroup.ObjectGuid, configGroup.ParentObjectGuid, ObjectClassConfigGroup) { Name = configGroup.Name, Data = configGroup });
            }

            foreach (var builtin in new[]
            {
                new { Guid = ATServices.UserXSAtlasAdminGuid, Account = "AtlasAdmin", Name = "Atlas administrator", LoginMode = ATUserLoginMode.System | ATUserLoginMode.XServer },
                new { Guid = ATServices.UserXSTSPSystemAccessGuid, Account = "TSPSystemAccess", Name = "TSP system access", LoginMode = ATUserLoginMode.XServer },
            })
            {
                string password = ATPasswordGenerator.CreatePassword(ATUserPasswordComplexity.High, 16);
                WriteUser(new ATUserSerial
                {
                    ObjectGuid = builtin.Guid,
                    ParentObjectGuid = internalBranch.GuidConfigGroupDefault,
                    AccountName = builtin.Account,
                    LastName = builtin.Name,
                    Password = password,
                    PasswordComplexity = ATPasswordGenerator.GetComplexity(password),
                    LoginMode = (int)builtin.LoginMode,
                    AllowDelete = false,
                    InternalUser = true,
                    ModifyTimeStamp = Now,
                });
            }
        }

        #endregion
    }
}
