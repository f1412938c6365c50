using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Telephony.Config;
using CALBEREL.Atlas.Template;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using CALBEREL.Atlas.Visualization.Config.Branch;
using CALBEREL.Atlas.Visualization.Config.Telephony;
using CALBEREL.Atlas.Visualization.Config.User;
using Xunit;
using ResX = CALBEREL.Atlas.Config.Base.ResX;

namespace ConfigModule.Tests
{
    public class UserTests
    {
        private const string Users = "ActionManager.User";
        private const string Container = "ActionManager.Container";
        private const string Unchanged = "***************";
        private static readonly string Empty = ATGuid.EmptyGuid().ToString();
        private static readonly Lazy<(string Branch, string Group)> s_branch = new Lazy<(string, string)>(() => NewBranch());

        #region jobs

        [Fact]
        public void NewUserIsReadBackByItsPropertiesAndListedInItsConfigGroup()
        {
            (string branch, string group) = s_branch.Value;
            CFGUser param = NewUserParam(branch, group);
            param.Department = "Sales";
            string user = ((ATVisualParamGuid)ModuleHost.Ok(CreateUser(branch, group, param)).Param).Value.ToString();

            CFGUser read = Properties(user);
            Assert.Equal(new[] { "Anna", param.LastName, param.AccountName, "Sales", group }, new[] { read.FirstName, read.LastName, read.AccountName, read.Department, read.ParentGuid });
            Assert.Equal(Unchanged, read.Password);
            Assert.Contains(user, Listed(group));
            Assert.False(CredentialsChanged(user, param.AccountName, "Start123"));
        }

        [Fact]
        public void ChangedPropertiesAndPasswordAreReadBack()
        {
            (string branch, string group) = s_branch.Value;
            string user = NewUser(branch, group);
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

        [Fact]
        public void DeletedUserIsGoneFromItsConfigGroupListing()
        {
            (string branch, string group) = s_branch.Value;
            string user = NewUser(branch, group);
            Assert.Contains(user, Listed(group));

            ModuleHost.Ok(RunUser("User.ActionDelete", user, null, group));

            Assert.DoesNotContain(user, Listed(group));
            Assert.Equal(ResX.Ids_ErrUserPropertiesExceptionNotFound, Properties(user).ErrorMessage);
        }

        [Fact]
        public void MovedUserIsListedInTheDestinationBranchOnly()
        {
            (string branch, string group) = s_branch.Value;
            (string destination, string destinationGroup) = NewBranch();
            string user = NewUser(branch, group);
            var move = ModuleHost.Parameter<CFGUserMove>(Users, "User.ActionIdMove", group, user);
            Assert.Equal(user, move.Users.Single().ObjectGuid);

            move.DestinationId = destination;
            ModuleHost.Ok(RunUser("User.ActionIdMove", user, move, group));

            Assert.Equal(destinationGroup, Properties(user).ParentGuid);
            Assert.Contains(user, Listed(destinationGroup));
            Assert.DoesNotContain(user, Listed(group));
        }

        [Fact]
        public void LockedAccountShowsAsInterlockUntilUnlocked()
        {
            (string branch, string group) = s_branch.Value;
            string user = NewUser(branch, group);

            ModuleHost.Ok(RunUser("User.ActionLockAccount", user, null, group));
            CFGUser locked = Properties(user);
            Assert.True(locked.Interlock);
            Assert.Equal(ResX.Ids_MsgUserLockedManual, locked.InterlockDescr);

            ModuleHost.Ok(RunUser("User.ActionUnlockAccount", user, null, group));
            Assert.False(Properties(user).Interlock);
        }

        [Fact]
        public void ResetGivesTheUserANewPassword()
        {
            (string branch, string group) = s_branch.Value;
            string user = NewUser(branch, group);
            string account = Properties(user).AccountName;
            var reset = ModuleHost.Parameter<CFGUserReset>(Users, "User.ActionReset", group, user);
            Assert.True(reset.UsersExist);
            Assert.Equal(user, reset.Users.Single().ObjectGuid);

            reset.Security_Password = true;
            ModuleHost.Ok(RunUser("User.ActionReset", user, reset, group));

            // the reset runs in the background
            for (int i = 0; i < 100 && !CredentialsChanged(user, account, "Start123"); i++)
            {
                Thread.Sleep(100);
            }

            Assert.True(CredentialsChanged(user, account, "Start123"));
        }

        [Fact]
        public void AdvancedGroupGathersTheAdvancedUserActionsAndShowsLockOrUnlockByTheUsersState()
        {
            (string branch, string group) = s_branch.Value;
            string user = NewUser(branch, group);
            Dictionary<string, ATVisualActionInfo> unlocked = ModuleHost.Manager(Users).GetActionInfos(user, "User.ObjectType", false).ToDictionary(i => i.ActionID);
            Dictionary<string, ATVisualActionInfo> locked = ModuleHost.Manager(Users).GetActionInfos(user, "User.ObjectType", true).ToDictionary(i => i.ActionID);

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

        [Fact]
        public void PinChangeAcceptsOnlyAConfirmedPinThatMeetsThePolicy()
        {
            (string branch, string group) = s_branch.Value;
            string user = NewUser(branch, group);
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

        [Fact]
        public void PinResetTakesTheUserOutOfThePinPolicyViolators()
        {
            (string branch, string group) = s_branch.Value;
            string user = NewUser(branch, group, u => u.VoicemailPin = "111111");
            Assert.Contains(user, PinPolicyViolators());

            ModuleHost.Ok(RunUser("User.ActionIdPinReset", user, null, group));

            Assert.DoesNotContain(user, PinPolicyViolators());
        }

        [Fact]
        public void TestVoicemailIsOfferedOnlyToUsersWithVoicemail()
        {
            (string branch, string group) = s_branch.Value;
            (string noVoicemail, string noVoicemailGroup) = NewBranch(b => b.FunctionVoicemail = ATTemplateFunctionTypes.Forbidden);
            string with = NewUser(branch, group);
            string without = NewUser(noVoicemail, noVoicemailGroup);

            ModuleHost.Ok(RunUser("User.ActionIdTestVoicemail", with, null, group));
            Assert.Null(Info(with, "User.ActionIdTestVoicemail").GetProperty("Hidden"));
            Assert.Equal(true, Info(without, "User.ActionIdTestVoicemail").GetProperty("Hidden"));
        }

        [Fact]
        public void CredentialsChangedTellsAChangedAccountNameOrPassword()
        {
            (string branch, string group) = s_branch.Value;
            string user = NewUser(branch, group);
            string account = Properties(user).AccountName;

            Assert.False(CredentialsChanged(user, account.ToUpperInvariant(), Unchanged));
            Assert.False(CredentialsChanged(user, account, "Start123"));
            Assert.True(CredentialsChanged(user, account + "x", Unchanged));
            Assert.True(CredentialsChanged(user, account, "Start124"));
        }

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

        [Fact]
        public void PasswordResetSetsTheGivenOrAGeneratedPassword()
        {
            (string branch, string group) = s_branch.Value;
            string user = NewUser(branch, group);
            string account = Properties(user).AccountName;

            var manual = ModuleHost.Parameter<CFGPasswordReset>(Users, "User.ActionPasswordReset", group, user);
            manual.Password = manual.PasswordConfirm = "Manual789";
            ModuleHost.Ok(RunUser("User.ActionPasswordReset", user, manual, group));
            Assert.False(CredentialsChanged(user, account, "Manual789"));

            var automatic = ModuleHost.Parameter<CFGPasswordReset>(Users, "User.ActionPasswordReset", group, user);
            automatic.PasswordModeAutomatic = true;
            string generated = ((CFGPasswordReset)ModuleHost.Ok(RunUser("User.ActionPasswordReset", user, automatic, group)).Param).Password;
            Assert.Equal(8, generated.Length);
            Assert.True(generated.Any(char.IsUpper) && generated.Any(char.IsLower) && generated.Any(char.IsDigit), generated);
            Assert.False(CredentialsChanged(user, account, generated));

            var wrong = ModuleHost.Parameter<CFGPasswordReset>(Users, "User.ActionPasswordReset", group, user);
            wrong.Password = "Other123";
            wrong.PasswordConfirm = "Other124";
            Assert.Equal(ResX.Ids_ErrWrongPwdConfirm, ModuleHost.Error(RunUser("User.ActionPasswordReset", user, wrong, group)));
            Assert.False(CredentialsChanged(user, account, generated));
        }

        [Fact]
        public void SetPhotoIsReadBackByGetPhotoAndAnEmptyPhotoRemovesIt()
        {
            (string branch, string group) = s_branch.Value;
            string user = NewUser(branch, group);
            Assert.Equal(string.Empty, Photo(user));

            ModuleHost.Ok(RunUser("User.ActionIdSetPhoto", user, new ATVisualParamString("data:image/png;base64," + OnePixelPng), group));
            string photo = Photo(user);
            Assert.StartsWith("data:image/png;base64,", photo);
            Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47 }, Convert.FromBase64String(photo.Substring(photo.IndexOf(',') + 1)).Take(4));

            ModuleHost.Error(RunUser("User.ActionIdSetPhoto", user, new ATVisualParamString("data:image/png,not-base64"), group));
            Assert.Equal(photo, Photo(user));

            ModuleHost.Ok(RunUser("User.ActionIdSetPhoto", user, new ATVisualParamString(string.Empty), group));
            Assert.Equal(string.Empty, Photo(user));
        }

        [Fact]
        public void FMCConfigurationListsOnlyActiveFreeSwitchGateways()
        {
            (string branch, string group) = s_branch.Value;
            string user = NewUser(branch, group);
            string active = NewPBX(ATTPBXType.FreeSwitch, false);
            string inactive = NewPBX(ATTPBXType.FreeSwitch, true);
            string mobile = NewPBX(ATTPBXType.InterOpMXP, false);

            var param = ModuleHost.Parameter<CFGFMCConfigurationParam>(Users, "User.ActionIdFMCConfiguration", group, user);
            List<string> gateways = param.FMCGateways.Values.Select(g => g.Name).ToList();
            Assert.False(param.ReadOnly);
            Assert.Equal(ATInstallation.HasFeature(ATInstallationFeatures.FMCPBXdeviceConfigCTI), gateways.Contains(active));
            Assert.DoesNotContain(inactive, gateways);
            Assert.DoesNotContain(mobile, gateways);
            ModuleHost.Ok(RunUser("User.ActionIdFMCConfiguration", user, param, group));
        }

        [Fact]
        public void MobileControlConfigurationListsTheMobileControlPBXs()
        {
            (string branch, string group) = s_branch.Value;
            string user = NewUser(branch, group);
            string mobile = NewPBX(ATTPBXType.InterOpMXP, false);
            string other = NewPBX(ATTPBXType.FreeSwitch, false);

            var param = ModuleHost.Parameter<CFGMobileControlConfigurationParam>(Users, "User.ActionIdMobileControlConfiguration", group, user);
            List<CFGMobileControlConfigurationParam_MobilePBX> pbxs = param.MobilePBXs.Values.ToList();
            Assert.Single(pbxs, p => p.Name == mobile);
            Assert.DoesNotContain(pbxs, p => p.Name == other);
            ModuleHost.Ok(RunUser("User.ActionIdMobileControlConfiguration", user, param, group));
        }

        [Fact]
        public void ResolveLineAddressFindsThePBXLineOfACallNumber()
        {
            (string extension, string lineName) = NewPBXLine();

            var resolved = (CFGResolveLineAddressParm)ModuleHost.Ok(ModuleHost.Run("ActionManager.Generic", "User.ObjectType", "Generic.ActionIdResolveLineAddress", s_branch.Value.Group, Empty,
                new CFGResolveLineAddressParm("+49 (89) " + extension, ATGuid.EmptyGuid()))).Param;
            Assert.Equal(extension, resolved.ResolvedLineAddress);
            Assert.Equal(lineName, resolved.ResolvedLineName);

            string unknown = "+1 555 " + NewDigits();
            Assert.Equal(ResX.Ids_CantFoundLine(unknown), ModuleHost.Error(ModuleHost.Run("ActionManager.Generic", "User.ObjectType", "Generic.ActionIdResolveLineAddress", s_branch.Value.Group, Empty,
                new CFGResolveLineAddressParm(unknown, ATGuid.EmptyGuid()))));
        }

        [Fact]
        public void ResolveWindowsSidNamesAccountsOfTheDomainOnlyAndANewUserKeepsIt()
        {
            string account = NewName();
            var param = ModuleHost.Parameter<CFGResolveWindowsSidParm>("ActionManager.Generic", "Generic.ActionIdResolveWindowsSid", Empty, Empty);
            param.WindowsSid = account;
            string resolved = ((CFGResolveWindowsSidParm)ModuleHost.Ok(ModuleHost.Run("ActionManager.Generic", "User.ObjectType", "Generic.ActionIdResolveWindowsSid", Empty, Empty, param)).Param).WindowsSid;
            Assert.EndsWith("\\" + account, resolved);

            var foreign = new CFGResolveWindowsSidParm { WindowsSid = "ELSEWHERE-" + NewDigits() + "\\" + account };
            Assert.Equal(ResX.Ids_ErrNoValidWindowsSid(foreign.WindowsSid), ModuleHost.Error(ModuleHost.Run("ActionManager.Generic", "User.ObjectType", "Generic.ActionIdResolveWindowsSid", Empty, Empty, foreign)));

            (string branch, string group) = s_branch.Value;
            string user = NewUser(branch, group, u => u.WindowsAccountName = account);
            Assert.Equal(resolved, Properties(user).WindowsAccountName);
        }

        #endregion

        #region rules and errors

        [Fact]
        public void NewUserIsRefusedForADuplicateAccountAWrongConfirmationNoNameOrOutlookWithoutWindowsLogin()
        {
            (string branch, string group) = s_branch.Value;
            string user = NewUser(branch, group);
            string account = Properties(user).AccountName;
            int listed = Listed(group).Count;

            CFGUser duplicate = NewUserParam(branch, group);
            duplicate.AccountName = account.ToUpperInvariant();
            Assert.Equal(ResX.Ids_ErrNotUniqueObjectUser("Anna " + duplicate.LastName), ModuleHost.Error(CreateUser(branch, group, duplicate)));

            CFGUser confirmation = NewUserParam(branch, group);
            confirmation.PasswordConfirm = "Start124";
            Assert.Equal(ResX.Ids_ErrUserCreateException(ResX.Ids_ErrWrongConfirmation(ResX.Ids_Password, ResX.Ids_PasswordConfirm)), ModuleHost.Error(CreateUser(branch, group, confirmation)));

            CFGUser nameless = NewUserParam(branch, group);
            nameless.FirstName = nameless.LastName = " ";
            Assert.Equal(ResX.Ids_ErrUserCreateException(ResX.Ids_ErrWrongParameter(ResX.Ids_LastName, ResX.Ids_FirstName)), ModuleHost.Error(CreateUser(branch, group, nameless)));

            CFGUser outlook = NewUserParam(branch, group);
            outlook.CfgMailBoxAccessType = CFGUser.emAccessType.Outlook;
            outlook.AllowWindowsLogin = false;
            Assert.Equal(ResX.Ids_MapiWithoutWinLogin, ModuleHost.Error(CreateUser(branch, group, outlook)));

            Assert.Equal(listed, Listed(group).Count);
        }

        [Fact]
        public void PropertiesAreRefusedOverAnOutdatedReadOrForAnAdminAccountWithoutItsLogins()
        {
            (string branch, string group) = s_branch.Value;
            string user = NewUser(branch, group);
            CFGUser first = Properties(user);
            CFGUser second = Properties(user);
            Thread.Sleep(5);
            first.Department = "First";
            ModuleHost.Ok(RunUser("User.ActionProperties", user, first, group));
            second.Department = "Second";
            ModuleHost.Error(RunUser("User.ActionProperties", user, second, group));
            Assert.Equal("First", Properties(user).Department);

            CFGUser admin = NewUserParam(branch, group);
            admin.AccountName = "Renamed_" + admin.AccountName;
            admin.AllowWindowsLogin = false;
            admin.AllowXServerLogin = true;
            Assert.Contains(ResX.Ids_AdminAccountAllow, ModuleHost.Error(RunUser("User.ActionProperties", ATServices.UserXSAtlasAdminGuid.ToString(), admin, Empty)));
            Assert.False(CredentialsChanged(ATServices.UserXSAtlasAdminGuid.ToString(), "AtlasAdmin", Unchanged));
        }

        [Fact]
        public void UserLinesFollowTheTelephoneNumberAndAnOtherLineNeedsANumber()
        {
            (string branch, string group) = s_branch.Value;
            (string extension, string lineName) = NewPBXLine();
            string user = NewUser(branch, group, u =>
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

            CFGUser otherLine = NewUserParam(branch, group);
            otherLine.PrimaryLineSource = 2;
            Assert.Equal(ResX.Ids_OtherVLineWithoutNumber, ModuleHost.Error(CreateUser(branch, group, otherLine)));
            CFGUser unknownNumber = NewUserParam(branch, group);
            unknownNumber.PrimaryLineSource = 1;
            unknownNumber.TelephoneNumber = "+1 555 " + NewDigits();
            Assert.Equal(ResX.Ids_CantFoundLine(unknownNumber.TelephoneNumber), ModuleHost.Error(CreateUser(branch, group, unknownNumber)));
        }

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

            (string branch, string group) = s_branch.Value;
            string user = NewUser(branch, group);
            var move = ModuleHost.Parameter<CFGUserMove>(Users, "User.ActionIdMove", group, user);
            Assert.Equal(ResX.Ids_ErrUserMoveExceptionDestinationMissing, ModuleHost.Error(RunUser("User.ActionIdMove", user, move, group)));
            Assert.Equal(group, Properties(user).ParentGuid);
        }

        #endregion

        #region helpers

        private const string OnePixelPng = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==";

        private static string NewName() => "UserTests_" + Guid.NewGuid().ToString("N").Substring(0, 8);

        private static string NewDigits() => (Math.Abs(Guid.NewGuid().GetHashCode()) % 9000000 + 1000000).ToString();

        /// <summary>A new branch and its default config group.</summary>
        private static (string Branch, string Group) NewBranch(Action<CFGBranch> a_setup = null)
        {
            var param = ModuleHost.Parameter<CFGBranch>(Container, "ContainerOrganizationRoot.ActionIdBranchNew", Empty, Empty);
            param.Name = NewName();
            a_setup?.Invoke(param);
            string branch = ((CFGBranch)ModuleHost.Ok(ModuleHost.Run(Container, "ContainerOrganizationRoot.ObjectType", "ContainerOrganizationRoot.ActionIdBranchNew", Empty, Empty, param)).Param).Id;
            string group = ((ATVisualParamString)ModuleHost.Ok(ModuleHost.Run(Container, "ContainerOrganizationRoot.ObjectType", "ConfigGroup.ActionIdGetFromPath", Empty, param.Name, null)).Param).Value;
            return (branch, group);
        }

        private static CFGUser NewUserParam(string a_branch, string a_group)
        {
            CFGUser param = ModuleHost.Parameter<CFGUser>(Container, "User.ActionNew", a_branch, a_group);
            param.FirstName = "Anna";
            param.LastName = param.AccountName = NewName();
            param.Password = param.PasswordConfirm = "Start123";
            return param;
        }

        private static IATVisualActionResult CreateUser(string a_branch, string a_group, CFGUser a_param)
        {
            return ModuleHost.Run(Container, "Branch.ObjectType", "User.ActionNew", a_branch, a_group, a_param);
        }

        private static string NewUser(string a_branch, string a_group, Action<CFGUser> a_setup = null)
        {
            CFGUser param = NewUserParam(a_branch, a_group);
            a_setup?.Invoke(param);
            return ((ATVisualParamGuid)ModuleHost.Ok(CreateUser(a_branch, a_group, param)).Param).Value.ToString();
        }

        private static CFGUser Properties(string a_user) => ModuleHost.Parameter<CFGUser>(Users, "User.ActionProperties", Empty, a_user);

        private static IATVisualActionResult RunUser(string a_actionId, string a_user, IATVisualParamObject a_param, string a_container)
        {
            return ModuleHost.Run(Users, "User.ObjectType", a_actionId, a_container, a_user, a_param);
        }

        private static ATVisualActionInfo Info(string a_user, string a_actionId)
        {
            return ModuleHost.Manager(Users).GetActionInfos(a_user, "User.ObjectType", false).Single(i => i.ActionID == a_actionId);
        }

        /// <summary>The users the config group's listing shows.</summary>
        private static List<string> Listed(string a_group)
        {
            var explorer = (ICFGResourceExplorer)ModuleHost.Module.GetObject("CFGDefines.ResourceExplorer");
            var list = (ATVisualResourceContainer)explorer.GetContextList(a_group, "ConfigGroup.ObjectType", false, ATVisualResourceTypes.Resource, true);
            return list.GetResources().Cast<IATVisualObject>().Where(r => r.ObjectType == "User.ObjectType").Select(r => r.ID).ToList();
        }

        private static bool CredentialsChanged(string a_user, string a_account, string a_password)
        {
            var param = new CFGUserCredentialsChanged { UserId = a_user, Username = a_account, Password = a_password };
            return ((CFGUserCredentialsChanged)ModuleHost.Ok(RunUser("User.ActionIdCredentialsChanged", a_user, param, Empty)).Param).Changed;
        }

        private static string Photo(string a_user) => ((ATVisualParamString)ModuleHost.Ok(RunUser("User.ActionIdGetPhoto", a_user, null, Empty)).Param).Value;

        /// <summary>The users the extended search finds with a voicemail PIN against the policy.</summary>
        private static List<string> PinPolicyViolators()
        {
            var search = ModuleHost.Parameter<CFGExtendedSearch>("ActionManager.ExtendedSearch", "ExtendedSearch.ActionIdSearch", Empty, Empty);
            search.SearchFilterType = "VoicemailPINSecurity";
            var result = (CFGExtendedSearch)ModuleHost.Ok(ModuleHost.Run("ActionManager.ExtendedSearch", "ExtendedSearch.ObjectType", "ExtendedSearch.ActionIdSearch", Empty, Empty, search)).Param;
            return result.SearchResult.Tables[0].Rows.Cast<DataRow>().Select(r => r["ObjectID"].ToString()).ToList();
        }

        /// <summary>A new PBX made by the telephony module's PBX container; its name.</summary>
        private static string NewPBX(ATTPBXType a_type, bool a_inactive)
        {
            var param = ModuleHost.Parameter<CFGPBXParam>("ActionManager.TelConfig.PBXContainerFixnet", "PBX.ActionIdNew", Empty, Empty);
            param.Name = NewName();
            param.PbxType = (int)a_type;
            param.Inactive = a_inactive;
            param.HostIPAddress = "127.0.0.1";
            param.HostSIPURI = "sip:pbx@127.0.0.1";
            ModuleHost.Ok(ModuleHost.Run("ActionManager.TelConfig.PBXContainerFixnet", "PBX.Container", "PBX.ActionIdNew", Empty, Empty, param));
            return param.Name;
        }

        /// <summary>
        /// A line of a new PBX as the PBX's line synchronisation leaves it in the server's directory (no
        /// action of the configuration creates PBX lines); its extension and name.
        /// </summary>
        private static (string Extension, string Name) NewPBXLine()
        {
            string pbxName = NewPBX(ATTPBXType.FreeSwitch, false);
            ATGuid pbx = ((ATTPBXObjectSerial)ATDirectoryServices.GetChildObjects(ATTPBXManager.ContainerPBXGuid, null, new[] { ATTPBXManager.ObjectClass }, false)
                .Single(o => o.Name == pbxName).Data).Guid;
            var line = new ATTPBXLineObjectSerial { Guid = ATGuid.NewGuid(), PBXGuid = pbx, Name = NewName(), LineAddress = NewDigits() };
            ATDirectoryServices.WriteObject(new ATDirectoryObject(line.Guid, ATTPBXLineManager.ContainerPBXLineGuid, ATTPBXLineManager.ObjectClass) { Name = line.Name, Data = line });
            return (line.LineAddress, line.Name);
        }

        #endregion
    }
}
