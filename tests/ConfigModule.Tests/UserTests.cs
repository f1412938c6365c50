/*
 * These xUnit tests drive the user actions of the "ActionManager.User" manager: create, read,
 * change, delete, move, lock, reset, PIN, photo, credentials and line resolution. Each test builds
 * its users in one lazily created config group shared by the whole class. Actions run through
 * RunUser, and Properties reads a user back through the parameter of "User.ActionProperties".
 * Results are checked with ModuleHost.Ok where an action must pass and ModuleHost.Error where it
 * must be refused. CredentialsChanged and Listed serve as the read-back checks for passwords and
 * group membership.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Telephony.Config;
using CALBEREL.Atlas.Template;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using CALBEREL.Atlas.Visualization.Config.Telephony;
using CALBEREL.Atlas.Visualization.Config.User;
using Xunit;
using ResX = CALBEREL.Atlas.Config.Base.ResX;

namespace ConfigModule.Tests
{
    /// <summary>
    /// Users created through ModuleHost.NewUser without a password change count as having the
    /// password "Start123", as the credential checks throughout the class show.
    /// </summary>
    public class UserTests
    {
        /// <summary>
        /// The action manager name that RunUser, Properties and the action-info lookups all
        /// address.
        /// </summary>
        private const string Users = "ActionManager.User";
        /// <summary>
        /// The masked value Properties returns in Password. Passed as a password to
        /// CredentialsChanged, it stands for "password not changed".
        /// </summary>
        private const string Unchanged = "***************";
        /// <summary>
        /// The empty GUID as a string, used as container or object ID for actions that are not
        /// bound to one user or group.
        /// </summary>
        private static readonly string Empty = ATGuid.EmptyGuid().ToString();
        /// <summary>
        /// One branch is created on first access, and its config group ID from ModuleHost.FromPath
        /// is cached for every test in the class. Tests therefore add users under unique or
        /// repeated last names and compare by user ID.
        /// </summary>
        private static readonly Lazy<string> s_group = new Lazy<string>(() =>
        {
            string name = ModuleHost.Unique();
            ModuleHost.NewBranch(name);
            return ModuleHost.FromPath(name);
        });

        #region jobs

        /// <summary>
        /// The expected array holds the default first name NewUser sets, then the unique name as
        /// last and account name. A false CredentialsChanged for "Start123" shows that is the
        /// starting password.
        /// </summary>
        [Fact]
        public void NewUserIsReadBackByItsPropertiesAndListedInItsConfigGroup()
        {
            string group = s_group.Value, name = ModuleHost.Unique();
            string user = ModuleHost.NewUser(group, name, u => { u.AccountName = name; u.Department = "Sales"; });

            CFGUser read = Properties(user);
            Assert.Equal(new[] { "Anna", name, name, "Sales", group }, new[] { read.FirstName, read.LastName, read.AccountName, read.Department, read.ParentGuid });
            Assert.Equal(Unchanged, read.Password);
            Assert.Contains(user, Listed(group));
            Assert.False(CredentialsChanged(user, name, "Start123"));
        }

        /// <summary>
        /// The same CFGUser read back is edited and sent. Password and PasswordConfirm get the same
        /// value, so the change passes confirmation, and afterwards the old "Start123" counts as
        /// changed.
        /// </summary>
        [Fact]
        public void ChangedPropertiesAndPasswordAreReadBack()
        {
            string group = s_group.Value;
            string user = ModuleHost.NewUser(group, "Tests");
            CFGUser param = Properties(user);
            param.LastName += "_changed";
            param.Email = "anna@example.test";
            param.Password = param.PasswordConfirm = "Changed456";
            ModuleHost.Ok(RunUser("User.ActionProperties", user, param, group));

            CFGUser read = Properties(user);
            Assert.Equal(param.LastName, read.LastName);
            Assert.Equal("anna@example.test", read.Email);
            Assert.False(CredentialsChanged(user, read.AccountName, "Changed456"));
            Assert.True(CredentialsChanged(user, read.AccountName, "Start123"));
        }

        /// <summary>
        /// After deletion, Properties does not throw; it returns a parameter whose ErrorMessage
        /// carries the not-found text.
        /// </summary>
        [Fact]
        public void DeletedUserIsGoneFromItsConfigGroupListing()
        {
            string group = s_group.Value;
            string user = ModuleHost.NewUser(group, "Tests");
            Assert.Contains(user, Listed(group));

            ModuleHost.Ok(RunUser("User.ActionDelete", user, null, group));

            Assert.DoesNotContain(user, Listed(group));
            Assert.Equal(ResX.Ids_ErrUserPropertiesExceptionNotFound, Properties(user).ErrorMessage);
        }

        /// <summary>
        /// The move parameter prepared for the user lists exactly that user. DestinationId takes
        /// the branch ID returned by NewBranch, yet ParentGuid is compared with the config group ID
        /// from FromPath, so the two IDs differ.
        /// </summary>
        [Fact]
        public void MovedUserIsListedInTheDestinationBranchOnly()
        {
            string group = s_group.Value, destinationName = ModuleHost.Unique();
            string destination = ModuleHost.NewBranch(destinationName), destinationGroup = ModuleHost.FromPath(destinationName);
            string user = ModuleHost.NewUser(group, "Tests");
            var move = ModuleHost.Parameter<CFGUserMove>(Users, "User.ActionIdMove", group, user);
            Assert.Equal(user, move.Users.Single().ObjectGuid);

            move.DestinationId = destination;
            ModuleHost.Ok(RunUser("User.ActionIdMove", user, move, group));

            Assert.Equal(destinationGroup, Properties(user).ParentGuid);
            Assert.Contains(user, Listed(destinationGroup));
            Assert.DoesNotContain(user, Listed(group));
        }

        /// <summary>
        /// Lock and unlock run with a null parameter; the lock state and its manual-lock
        /// description are read back through Interlock and InterlockDescr.
        /// </summary>
        [Fact]
        public void LockedAccountShowsAsInterlockUntilUnlocked()
        {
            string group = s_group.Value;
            string user = ModuleHost.NewUser(group, "Tests");

            ModuleHost.Ok(RunUser("User.ActionLockAccount", user, null, group));
            CFGUser locked = Properties(user);
            Assert.True(locked.Interlock);
            Assert.Equal(ResX.Ids_MsgUserLockedManual, locked.InterlockDescr);

            ModuleHost.Ok(RunUser("User.ActionUnlockAccount", user, null, group));
            Assert.False(Properties(user).Interlock);
        }

        /// <summary>
        /// Reset is requested with only Security_Password set. Its effect is awaited through
        /// ModuleHost.Eventually until "Start123" counts as a changed password.
        /// </summary>
        [Fact]
        public void ResetGivesTheUserANewPassword()
        {
            string group = s_group.Value;
            string user = ModuleHost.NewUser(group, "Tests");
            string account = Properties(user).AccountName;
            var reset = ModuleHost.Parameter<CFGUserReset>(Users, "User.ActionReset", group, user);
            Assert.True(reset.UsersExist);
            Assert.Equal(user, reset.Users.Single().ObjectGuid);

            reset.Security_Password = true;
            ModuleHost.Ok(RunUser("User.ActionReset", user, reset, group));

            // the reset runs in the background
            Assert.True(ModuleHost.Eventually(() => CredentialsChanged(user, account, "Start123")));
        }

        /// <summary>
        /// GetActionInfos is asked once with the last argument false and once with it true. The
        /// Hidden properties below show that flag as the locked state: Lock is hidden when locked,
        /// Unlock when unlocked.
        /// </summary>
        [Fact]
        public void AdvancedGroupGathersTheAdvancedUserActionsAndShowsLockOrUnlockByTheUsersState()
        {
            string group = s_group.Value;
            string user = ModuleHost.NewUser(group, "Tests");
            Dictionary<string, ATVisualActionInfo> unlocked = ModuleHost.Manager(Users).GetActionInfos(user, "User.ObjectType", false).ToDictionary(i => i.ActionID);
            Dictionary<string, ATVisualActionInfo> locked = ModuleHost.Manager(Users).GetActionInfos(user, "User.ObjectType", true).ToDictionary(i => i.ActionID);

            // The advanced group entry carries NoExecute and is the Group of the reset and
            // PIN-reset actions, yet running it must still succeed.
            ATVisualActionInfo advanced = unlocked["User.ActionIdAdvancedGroup"];
            Assert.Equal(true, advanced.GetProperty("NoExecute"));
            Assert.Equal("GroupUserAdvanced", advanced.GetProperty("Group"));
            Assert.Equal("GroupUserAdvanced", unlocked["User.ActionReset"].GetProperty("Group"));
            Assert.Equal("GroupUserAdvanced", unlocked["User.ActionIdPinReset"].GetProperty("Group"));
            ModuleHost.Ok(RunUser("User.ActionIdAdvancedGroup", user, null, group));

            Assert.Null(unlocked["User.ActionLockAccount"].GetProperty("Hidden"));
            Assert.Equal(true, unlocked["User.ActionUnlockAccount"].GetProperty("Hidden"));
            Assert.Equal(true, locked["User.ActionLockAccount"].GetProperty("Hidden"));
            Assert.Null(locked["User.ActionUnlockAccount"].GetProperty("Hidden"));
        }

        /// <summary>
        /// One parameter object is reused, so each step changes only the fields it names. A
        /// mismatched confirmation, a policy-rejected PIN and a four-digit PIN must all be refused
        /// after a valid six-digit PIN is accepted.
        /// </summary>
        [Fact]
        public void PinChangeAcceptsOnlyAConfirmedPinThatMeetsThePolicy()
        {
            string group = s_group.Value;
            string user = ModuleHost.NewUser(group, "Tests");
            var pin = ModuleHost.Parameter<CFGVoicemailPinChange>(Users, "User.ActionIdPinChange", group, user);
            Assert.Equal(string.Empty, pin.Pin);

            pin.Pin = pin.PinConfirm = "583920";
            ModuleHost.Ok(RunUser("User.ActionIdPinChange", user, pin, group));

            pin.PinConfirm = "583921";
            Assert.Equal(ResX.Ids_ErrWrongPinConfirm, ModuleHost.Error(RunUser("User.ActionIdPinChange", user, pin, group)));
            pin.Pin = pin.PinConfirm = "123456";
            Assert.Contains("too simple", ModuleHost.Error(RunUser("User.ActionIdPinChange", user, pin, group)));
            pin.Pin = pin.PinConfirm = "5839";
            Assert.Contains("at least 6", ModuleHost.Error(RunUser("User.ActionIdPinChange", user, pin, group)));
        }

        /// <summary>
        /// The user is created with a PIN the policy rejects, so it appears in
        /// ModuleHost.PinViolators until the PIN reset runs.
        /// </summary>
        [Fact]
        public void PinResetTakesTheUserOutOfThePinPolicyViolators()
        {
            string group = s_group.Value;
            string user = ModuleHost.NewUser(group, "Tests", u => u.VoicemailPin = "111111");
            Assert.Contains(user, ModuleHost.PinViolators());

            ModuleHost.Ok(RunUser("User.ActionIdPinReset", user, null, group));

            Assert.DoesNotContain(user, ModuleHost.PinViolators());
        }

        /// <summary>
        /// The second user lives in a branch whose voicemail function is Forbidden. Its
        /// test-voicemail action is Hidden, while the first user's has no Hidden property.
        /// </summary>
        [Fact]
        public void TestVoicemailIsOfferedOnlyToUsersWithVoicemail()
        {
            string group = s_group.Value;
            string with = ModuleHost.NewUser(group, "Tests");
            string without = ModuleHost.NewUser(ModuleHost.NewBranch(ModuleHost.Unique(), b => b.FunctionVoicemail = ATTemplateFunctionTypes.Forbidden), "Tests");

            ModuleHost.Ok(RunUser("User.ActionIdTestVoicemail", with, null, group));
            Assert.Null(Info(with, "User.ActionIdTestVoicemail").GetProperty("Hidden"));
            Assert.Equal(true, Info(without, "User.ActionIdTestVoicemail").GetProperty("Hidden"));
        }

        /// <summary>
        /// An upper-cased account name with the masked password gives false, so the account
        /// comparison ignores case. A changed name or a different password gives true.
        /// </summary>
        [Fact]
        public void CredentialsChangedTellsAChangedAccountNameOrPassword()
        {
            string group = s_group.Value;
            string user = ModuleHost.NewUser(group, "Tests");
            string account = Properties(user).AccountName;

            Assert.False(CredentialsChanged(user, account.ToUpperInvariant(), Unchanged));
            Assert.False(CredentialsChanged(user, account, "Start123"));
            Assert.True(CredentialsChanged(user, account + "x", Unchanged));
            Assert.True(CredentialsChanged(user, account, "Start124"));
        }

        /// <summary>
        /// The hash check recomputes the hash: MD5 over the password's UTF-16 little-endian bytes
        /// (Encoding.Unicode), then Base64, compared with PasswordHash. Any user value other than
        /// "TSPSystemAccess" is expected to be refused.
        /// </summary>
        [Fact]
        public void GetPasswordHandsOutTheSystemAccessPasswordWithItsHash()
        {
            var param = new CFGUserGetPassword { User = "TSPSystemAccess" };
            var result = (CFGUserGetPassword)ModuleHost.Ok(RunUser("User.ActionIdGetPassword", Empty, param, Empty)).Param;

            Assert.False(string.IsNullOrEmpty(result.Password));
            Assert.Equal(Convert.ToBase64String(MD5.Create().ComputeHash(Encoding.Unicode.GetBytes(result.Password))), result.PasswordHash);
            Assert.False(CredentialsChanged("TSPSystemAccess", "TSPSystemAccess", result.Password));

            ModuleHost.Error(RunUser("User.ActionIdGetPassword", Empty, new CFGUserGetPassword { User = "SomebodyElse" }, Empty));
        }

        /// <summary>
        /// The refusal text is built with "Client " plus the user ID. Asking for "ClientIdentity"
        /// yields the signed-in user's own password, while the system-access password or another
        /// user's credential check gets that refusal.
        /// </summary>
        [Fact]
        public void ClientThatIsNoAdministratorGetsTheCredentialsOfHisOwnUserOnly()
        {
            string user = ModuleHost.NewUser(s_group.Value, "Tests");
            string account = Properties(user).AccountName;
            string refused = ResX.Ids_Log_ResourceAuthorizationLevel_Inappropriate_Details("Client " + user, new ATGuid(user));

            ModuleHost.SignedIn(user, () =>
            {
                Assert.Equal("Start123", ((CFGUserGetPassword)ModuleHost.Ok(RunUser("User.ActionIdGetPassword", Empty, new CFGUserGetPassword { User = "ClientIdentity" }, Empty)).Param).Password);
                Assert.False(CredentialsChanged(user, account, "Start123"));

                Assert.Equal(refused, ModuleHost.Error(RunUser("User.ActionIdGetPassword", Empty, new CFGUserGetPassword { User = "TSPSystemAccess" }, Empty)));
                var other = new CFGUserCredentialsChanged { UserId = ATServices.UserXSAtlasAdminGuid.ToString(), Username = "AtlasAdmin", Password = "Start123" };
                Assert.Equal(refused, ModuleHost.Error(RunUser("User.ActionIdCredentialsChanged", Empty, other, Empty)));
            });
        }

        /// <summary>
        /// Three resets run in sequence. A confirmed manual password is set; automatic mode returns
        /// an eight-character password with upper case, lower case and a digit; a mismatched
        /// confirmation is refused and leaves the generated password in force.
        /// </summary>
        [Fact]
        public void PasswordResetSetsTheGivenOrAGeneratedPassword()
        {
            string group = s_group.Value;
            string user = ModuleHost.NewUser(group, "Tests");
            string account = Properties(user).AccountName;

            var manual = ModuleHost.Parameter<CFGPasswordReset>(Users, "User.ActionPasswordReset", group, user);
            manual.Password = manual.PasswordConfirm = "Manual789";
            ModuleHost.Ok(RunUser("User.ActionPasswordReset", user, manual, group));
            Assert.False(CredentialsChanged(user, account, "Manual789"));

            var automatic = ModuleHost.Parameter<CFGPasswordReset>(Users, "User.ActionPasswordReset", group, user);
            automatic.PasswordModeAutomatic = true;
            string generated = ((CFGPasswordReset)ModuleHost.Ok(RunUser("User.ActionPasswordReset", user, automatic, group)).Param).Password;
            // Length and character classes are all that is checked, because the generated value
            // differs on every run.
            Assert.Equal(8, generated.Length);
            Assert.True(generated.Any(char.IsUpper) && generated.Any(char.IsLower) && generated.Any(char.IsDigit), generated);
            Assert.False(CredentialsChanged(user, account, generated));

            var wrong = ModuleHost.Parameter<CFGPasswordReset>(Users, "User.ActionPasswordReset", group, user);
            wrong.Password = "Other123";
            wrong.PasswordConfirm = "Other124";
            Assert.Equal(ResX.Ids_ErrWrongPwdConfirm, ModuleHost.Error(RunUser("User.ActionPasswordReset", user, wrong, group)));
            Assert.False(CredentialsChanged(user, account, generated));
        }

        /// <summary>
        /// The photo is sent as a data URL string. A prefix without base64 content is refused and
        /// leaves the stored photo unchanged, while an empty string removes it, so reading returns
        /// the empty string again.
        /// </summary>
        [Fact]
        public void SetPhotoIsReadBackByGetPhotoAndAnEmptyPhotoRemovesIt()
        {
            string group = s_group.Value;
            string user = ModuleHost.NewUser(group, "Tests");
            Assert.Equal(string.Empty, Photo(user));

            ModuleHost.Ok(RunUser("User.ActionIdSetPhoto", user, new ATVisualParamString("data:image/png;base64," + OnePixelPng), group));
            string photo = Photo(user);
            Assert.StartsWith("data:image/png;base64,", photo);
            // The stored image is decoded from the part after the first comma, and only its first
            // four bytes are compared with the expected ones.
            Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47 }, Convert.FromBase64String(photo.Substring(photo.IndexOf(',') + 1)).Take(4));

            ModuleHost.Error(RunUser("User.ActionIdSetPhoto", user, new ATVisualParamString("data:image/png,not-base64"), group));
            Assert.Equal(photo, Photo(user));

            ModuleHost.Ok(RunUser("User.ActionIdSetPhoto", user, new ATVisualParamString(string.Empty), group));
            Assert.Equal(string.Empty, Photo(user));
        }

        /// <summary>
        /// Three PBXs are created: two of type FreeSwitch, where the third argument true marks one
        /// inactive, and one InterOpMXP. Only the active FreeSwitch PBX may appear, and only when
        /// the installation has the FMCPBXdeviceConfigCTI feature.
        /// </summary>
        [Fact]
        public void FMCConfigurationListsOnlyActiveFreeSwitchGateways()
        {
            string group = s_group.Value;
            string user = ModuleHost.NewUser(group, "Tests");
            string active = ModuleHost.NewPBX(ModuleHost.Unique(), ATTPBXType.FreeSwitch).ToString();
            string inactive = ModuleHost.NewPBX(ModuleHost.Unique(), ATTPBXType.FreeSwitch, true).ToString();
            string mobile = ModuleHost.NewPBX(ModuleHost.Unique(), ATTPBXType.InterOpMXP).ToString();

            var param = ModuleHost.Parameter<CFGFMCConfigurationParam>(Users, "User.ActionIdFMCConfiguration", group, user);
            Assert.False(param.ReadOnly);
            Assert.Equal(ATInstallation.HasFeature(ATInstallationFeatures.FMCPBXdeviceConfigCTI), param.FMCGateways.ContainsKey(active));
            Assert.False(param.FMCGateways.ContainsKey(inactive));
            Assert.False(param.FMCGateways.ContainsKey(mobile));
            ModuleHost.Ok(RunUser("User.ActionIdFMCConfiguration", user, param, group));
        }

        /// <summary>
        /// Only the InterOpMXP PBX is expected among MobilePBXs, not the FreeSwitch one; the
        /// unchanged parameter is then saved.
        /// </summary>
        [Fact]
        public void MobileControlConfigurationListsTheMobileControlPBXs()
        {
            string group = s_group.Value;
            string user = ModuleHost.NewUser(group, "Tests");
            string mobile = ModuleHost.NewPBX(ModuleHost.Unique(), ATTPBXType.InterOpMXP).ToString();
            string other = ModuleHost.NewPBX(ModuleHost.Unique(), ATTPBXType.FreeSwitch).ToString();

            var param = ModuleHost.Parameter<CFGMobileControlConfigurationParam>(Users, "User.ActionIdMobileControlConfiguration", group, user);
            Assert.True(param.MobilePBXs.ContainsKey(mobile));
            Assert.False(param.MobilePBXs.ContainsKey(other));
            ModuleHost.Ok(RunUser("User.ActionIdMobileControlConfiguration", user, param, group));
        }

        /// <summary>
        /// The resolve action runs on the "ActionManager.Generic" manager. A number written with
        /// country code, spaces and brackets must resolve to the bare extension and the line's
        /// name.
        /// </summary>
        [Fact]
        public void ResolveLineAddressFindsThePBXLineOfACallNumber()
        {
            string extension = ModuleHost.Digits(), lineName = ModuleHost.Unique();
            ModuleHost.NewPBXLine(ModuleHost.NewPBX(ModuleHost.Unique(), ATTPBXType.FreeSwitch), extension, lineName);

            var resolved = (CFGResolveLineAddressParm)ModuleHost.Ok(ModuleHost.Run("ActionManager.Generic", "User.ObjectType", "Generic.ActionIdResolveLineAddress", s_group.Value, Empty,
                new CFGResolveLineAddressParm("+49 (89) " + extension, ATGuid.EmptyGuid()))).Param;
            Assert.Equal(extension, resolved.ResolvedLineAddress);
            Assert.Equal(lineName, resolved.ResolvedLineName);

            // a line is found by the end of a longer number too: no line of the tests ends in 99
            string unknown = "+1 555 " + ModuleHost.Digits() + "99";
            // The expected error is the not-found message formatted with the number exactly as it
            // was sent.
            Assert.Equal(ResX.Ids_CantFoundLine(unknown), ModuleHost.Error(ModuleHost.Run("ActionManager.Generic", "User.ObjectType", "Generic.ActionIdResolveLineAddress", s_group.Value, Empty,
                new CFGResolveLineAddressParm(unknown, ATGuid.EmptyGuid()))));
        }

        #endregion

        #region rules and errors

        /// <summary>
        /// Four create attempts are refused: an existing account name in upper case, a password
        /// confirmation that differs, blank first and last names, and a mailbox access type set
        /// with Windows login off. The final count check shows none of them added a user.
        /// </summary>
        [Fact]
        public void NewUserIsRefusedForADuplicateAccountAWrongConfirmationNoNameOrOutlookWithoutWindowsLogin()
        {
            string group = s_group.Value, lastName = ModuleHost.Unique();
            string account = Properties(ModuleHost.NewUser(group, "Tests")).AccountName;
            int listed = Listed(group).Count;

            Assert.Equal(ResX.Ids_ErrNotUniqueObjectUser("Anna " + lastName), ModuleHost.Error(ModuleHost.CreateUser(group, lastName, u => u.AccountName = account.ToUpperInvariant())));
            Assert.Equal(ResX.Ids_ErrUserCreateException(ResX.Ids_ErrWrongConfirmation(ResX.Ids_Password, ResX.Ids_PasswordConfirm)),
                ModuleHost.Error(ModuleHost.CreateUser(group, "Tests", u => u.PasswordConfirm = "Start124")));
            Assert.Equal(ResX.Ids_ErrUserCreateException(ResX.Ids_ErrWrongParameter(ResX.Ids_LastName, ResX.Ids_FirstName)), ModuleHost.Error(ModuleHost.CreateUser(group, " ", u => u.FirstName = " ")));
            Assert.Equal(ResX.Ids_MapiWithoutWinLogin, ModuleHost.Error(ModuleHost.CreateUser(group, "Tests", u =>
            {
                u.CfgMailBoxAccessType = CFGUser.emAccessType.Outlook;
                u.AllowWindowsLogin = false;
            })));

            Assert.Equal(listed, Listed(group).Count);
        }

        /// <summary>
        /// Two copies are read before either is saved. Once the first is saved, the second is
        /// refused as outdated, so its Department value never lands.
        /// </summary>
        [Fact]
        public void PropertiesAreRefusedOverAnOutdatedReadOrForAnAdminAccountWithoutItsLogins()
        {
            string group = s_group.Value;
            string user = ModuleHost.NewUser(group, "Tests");
            CFGUser first = Properties(user);
            CFGUser second = Properties(user);
            Thread.Sleep(5);
            first.Department = "First";
            ModuleHost.Ok(RunUser("User.ActionProperties", user, first, group));
            second.Department = "Second";
            ModuleHost.Error(RunUser("User.ActionProperties", user, second, group));
            Assert.Equal("First", Properties(user).Department);

            // The built-in admin is renamed and loses Windows login. The save is refused with the
            // admin-login message, and the old name "AtlasAdmin" still gives no credential change.
            CFGUser admin = Properties(ATServices.UserXSAtlasAdminGuid.ToString());
            admin.AccountName = "Renamed_" + admin.AccountName;
            admin.AllowWindowsLogin = false;
            admin.AllowXServerLogin = true;
            Assert.Contains(ResX.Ids_AdminAccountAllow, ModuleHost.Error(RunUser("User.ActionProperties", ATServices.UserXSAtlasAdminGuid.ToString(), admin, Empty)));
            Assert.False(CredentialsChanged(ATServices.UserXSAtlasAdminGuid.ToString(), "AtlasAdmin", Unchanged));
        }

        /// <summary>
        /// With PrimaryLineSource 1, the telephone number is stored as the bare extension and its
        /// line becomes the primary virtual line. Switching to 0 clears that line to the empty
        /// GUID, and source 2 without a number is refused.
        /// </summary>
        [Fact]
        public void UserLinesFollowTheTelephoneNumberAndAnOtherLineNeedsANumber()
        {
            string group = s_group.Value, extension = ModuleHost.Digits(), lineName = ModuleHost.Unique();
            ModuleHost.NewPBXLine(ModuleHost.NewPBX(ModuleHost.Unique(), ATTPBXType.FreeSwitch), extension, lineName);
            string user = ModuleHost.NewUser(group, "Tests", u =>
            {
                u.PrimaryLineSource = 1;
                u.TelephoneNumber = "+49 89 " + extension;
            });

            CFGUser read = Properties(user);
            Assert.Equal(1, read.PrimaryLineSource);
            Assert.Equal(extension, read.TelephoneNumber);
            Assert.Equal(extension, read.VirtualLines.GetPrimaryVirtualLine().LineInfo);
            Assert.Equal(lineName, read.VirtualLines.GetPrimaryVirtualLine().RealLineName);

            read.PrimaryLineSource = 0;
            ModuleHost.Ok(RunUser("User.ActionProperties", user, read, group));
            CFGUser cleared = Properties(user);
            Assert.Equal(0, cleared.PrimaryLineSource);
            Assert.True(cleared.VirtualLines.GetPrimaryVirtualLine().Guid.IsEmptyGuid);

            Assert.Equal(ResX.Ids_OtherVLineWithoutNumber, ModuleHost.Error(ModuleHost.CreateUser(group, "Tests", u => u.PrimaryLineSource = 2)));
            // a line is found by the end of a longer number too: no line of the tests ends in 99
            string unknown = "+1 555 " + ModuleHost.Digits() + "99";
            Assert.Equal(ResX.Ids_CantFoundLine(unknown), ModuleHost.Error(ModuleHost.CreateUser(group, "Tests", u =>
            {
                u.PrimaryLineSource = 1;
                u.TelephoneNumber = unknown;
            })));
        }

        /// <summary>
        /// The generic form is a name-keyed parameter, so the two role flags are set by their field
        /// names before saving.
        /// </summary>
        [Fact]
        public void PropertiesInGenericFormSaveTheAssistantAndVipRoles()
        {
            string group = s_group.Value;
            string user = ModuleHost.NewUser(group, "Tests");
            ATVisualParamGeneric param = GenericProperties(user, group);
            param["RelationshipRoleAssistant"] = param["RelationshipRoleVip"] = true;

            ModuleHost.Ok(RunUser("User.ActionProperties", user, param, group));

            CFGUser read = Properties(user);
            Assert.True(read.RelationshipRoleAssistant);
            Assert.True(read.RelationshipRoleVip);
        }

        /// <summary>
        /// A null is put into the AssignedUserAfterLogout cell of the first line row. The save must
        /// fail with the InvalidCastException message, and the user's primary line must keep its
        /// name.
        /// </summary>
        [Fact]
        public void PropertiesInGenericFormAreRefusedForALineRowThatCannotBeReadAndTheLineStays()
        {
            string group = s_group.Value, extension = ModuleHost.Digits(), lineName = ModuleHost.Unique();
            ModuleHost.NewPBXLine(ModuleHost.NewPBX(ModuleHost.Unique(), ATTPBXType.FreeSwitch), extension, lineName);
            string user = ModuleHost.NewUser(group, "Tests", u => { u.PrimaryLineSource = 1; u.TelephoneNumber = extension; });
            ATVisualParamGeneric param = GenericProperties(user, group);
            ((DataSet)param["VirtualLines"]).Tables[0].Rows[0]["AssignedUserAfterLogout"] = DBNull.Value;

            // the row's own fault, not a fault of the lines the row would leave out
            Assert.Equal(new InvalidCastException().Message, ModuleHost.Error(RunUser("User.ActionProperties", user, param, group)));

            Assert.Equal(lineName, Properties(user).VirtualLines.GetPrimaryVirtualLine().RealLineName);
        }

        /// <summary>
        /// For a random GUID with no user behind it, delete, lock and unlock errors begin with
        /// their action's exception text. The built-in admin cannot be deleted, though a move
        /// parameter can still be prepared for it. A move sent without DestinationId is refused,
        /// and the user stays in the group.
        /// </summary>
        [Fact]
        public void DeleteMoveAndLockAreRefusedForABuiltinMissingUserOrMissingDestination()
        {
            string missing = ATGuid.NewGuid().ToString();
            Assert.StartsWith(ResX.Ids_ErrUserDeleteException, ModuleHost.Error(RunUser("User.ActionDelete", missing, null, Empty)));
            Assert.StartsWith(ResX.Ids_ErrUserLockException, ModuleHost.Error(RunUser("User.ActionLockAccount", missing, null, Empty)));
            Assert.StartsWith(ResX.Ids_ErrUserUnlockException, ModuleHost.Error(RunUser("User.ActionUnlockAccount", missing, null, Empty)));

            string admin = ATServices.UserXSAtlasAdminGuid.ToString();
            ModuleHost.Error(RunUser("User.ActionDelete", admin, null, Empty));
            Assert.Equal(admin, ModuleHost.Parameter<CFGUserMove>(Users, "User.ActionIdMove", Empty, admin).Users.Single().ObjectGuid);

            string group = s_group.Value;
            string user = ModuleHost.NewUser(group, "Tests");
            var move = ModuleHost.Parameter<CFGUserMove>(Users, "User.ActionIdMove", group, user);
            Assert.Equal(ResX.Ids_ErrUserMoveExceptionDestinationMissing, ModuleHost.Error(RunUser("User.ActionIdMove", user, move, group)));
            Assert.Equal(group, Properties(user).ParentGuid);
        }

        #endregion

        #region helpers

        /// <summary>
        /// The Base64 image payload the photo test sends after a "data:image/png;base64," prefix.
        /// </summary>
        private const string OnePixelPng = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==";

        /// <summary>
        /// Reads a user back as the prepared parameter of "User.ActionProperties", with the empty
        /// GUID as container.
        /// </summary>
        internal static CFGUser Properties(string a_user) => ModuleHost.Parameter<CFGUser>(Users, "User.ActionProperties", Empty, a_user);

        /// <summary>
        /// The generic parameter needs the concrete ATVisualActionManager. It takes the container
        /// first and the user second, the reverse of this helper's arguments.
        /// </summary>
        private static ATVisualParamGeneric GenericProperties(string a_user, string a_group) =>
            ((ATVisualActionManager)ModuleHost.Manager(Users)).GetAction("User.ActionProperties").GetGenericParameter(a_group, a_user);

        /// <summary>
        /// Turns the tests' user-first argument order into ModuleHost.Run's order, with the
        /// container before the object, always for "User.ObjectType" on the user manager.
        /// </summary>
        private static IATVisualActionResult RunUser(string a_actionId, string a_user, IATVisualParamObject a_param, string a_container)
        {
            return ModuleHost.Run(Users, "User.ObjectType", a_actionId, a_container, a_user, a_param);
        }

        /// <summary>
        /// Looks up one action's info for the user in the unlocked state (false). Single fails if
        /// the action is absent or listed twice.
        /// </summary>
        private static ATVisualActionInfo Info(string a_user, string a_actionId)
        {
            return ModuleHost.Manager(Users).GetActionInfos(a_user, "User.ObjectType", false).Single(i => i.ActionID == a_actionId);
        }

        /// <summary>The users the config group's listing shows.</summary>
        private static List<string> Listed(string a_group) => ModuleHost.Listing(a_group, "ConfigGroup.ObjectType").Select(r => r.ID).ToList();

        /// <summary>
        /// Asks the credential-check action whether the given account name and password differ from
        /// what is stored for the user, and returns its Changed flag. The check runs through
        /// ModuleHost.Ok, so a refused request cannot yield a result here.
        /// </summary>
        private static bool CredentialsChanged(string a_user, string a_account, string a_password)
        {
            var param = new CFGUserCredentialsChanged { UserId = a_user, Username = a_account, Password = a_password };
            return ((CFGUserCredentialsChanged)ModuleHost.Ok(RunUser("User.ActionIdCredentialsChanged", a_user, param, Empty)).Param).Changed;
        }

        /// <summary>
        /// Reads the stored photo as the data URL string returned by "User.ActionIdGetPhoto"; the
        /// tests expect the empty string when no photo is set.
        /// </summary>
        private static string Photo(string a_user) => ((ATVisualParamString)ModuleHost.Ok(RunUser("User.ActionIdGetPhoto", a_user, null, Empty)).Param).Value;

        #endregion
    }
}
