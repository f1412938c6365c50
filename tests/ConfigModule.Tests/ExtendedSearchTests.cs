/*
 * Tests the extended search actions, which run a chosen filter over the whole directory and return
 * a data set with one row per hit. Each test creates its own users in a new branch, plus PBXs,
 * lines or mobile-control certificates where the filter needs them. It then calls Search, which
 * fetches the search parameter, sets the filter and options, and returns the filled result.
 * Results can also hold objects made by other tests, so Found and Certs keep only the hits among
 * the objects passed in, and Ids sorts them so that row order does not matter. Run sends any
 * parameter with empty IDs, which the error cases use for wrong or hand-built parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Telephony.Config;
using CALBEREL.Atlas.Telephony.Config.MXP;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using CALBEREL.Atlas.Visualization.Config.Telephony;
using CALBEREL.Atlas.Visualization.Config.Template;
using CALBEREL.Atlas.Visualization.Config.User;
using Xunit;

namespace ConfigModule.Tests
{
    public class ExtendedSearchTests
    {
        /// <summary>
        /// Manager behind every action of this class.
        /// </summary>
        private const string Manager = "ActionManager.ExtendedSearch";
        /// <summary>
        /// String form of the empty ATGuid, used as both object IDs wherever the action concerns no
        /// single object.
        /// </summary>
        private static readonly string s_empty = ATGuid.EmptyGuid().ToString();

        [Fact]
        public void InitDataHoldsTheEmptyResultTableAndThePinCategories()
        {
            // The init data's empty data set must have the same column names as a real result; a
            // search for a fresh unique text supplies a result with real columns.
            var init = ModuleHost.Parameter<CFGExtendedSearchInitData>(Manager, "ExtendedSearch.ActionIdGetInitData", s_empty, s_empty);

            DataTable table = init.EmptyDataSet.Tables[0];
            Assert.Empty(table.Rows);
            DataTable searched = Search("Users", p => p.Searchtext = ModuleHost.Unique()).SearchResult.Tables[0];
            Assert.Equal(searched.Columns.Cast<DataColumn>().Select(c => c.ColumnName), table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // * is the only PIN security category key offered.
            Assert.Equal(new[] { "*" }, init.VoicemailPINSecurityValues.Cast<CFGKeyValue>().Select(v => v.Key));
        }

        [Fact]
        public void UsersFilterFindsTheUsersByTheirNameOrTheAddressOfTheirLine()
        {
            // tag is both the branch name and the last-name prefix, so searching for tag matches
            // first and second only; other has an unrelated name and is found by its line's
            // address.
            string tag = ModuleHost.Unique(), branch = ModuleHost.NewBranch(tag), address = ModuleHost.Digits();
            ATGuid first = NewUser(branch, tag + "First"), second = NewUser(branch, tag + "Second"), other = NewUser(branch, ModuleHost.Unique());
            // Only other gets a line, bound to a new TAPI PBX line with the fresh digit address.
            AddLine(other, ModuleHost.NewPBXLine(ModuleHost.NewPBX(tag, ATTPBXType.TapiPBX), address));

            Assert.Equal(Ids(first, second), Found(Search("Users", p => p.Searchtext = tag), first, second, other));
            Assert.Equal(Ids(other), Found(Search("Users", p => p.Searchtext = address), first, second, other));
        }

        [Fact]
        public void UsersSearchFilterListsTheMatchingUsersWithTheirConfigGroupPath()
        {
            string tag = ModuleHost.Unique(), branch = ModuleHost.NewBranch(tag);
            ATGuid user = NewUser(branch, tag + "Found");
            NewUser(branch, ModuleHost.Unique());

            // UsersSearch fills SearchResultAsList rather than the table; exactly one hit carries
            // the tag, and its ConfigGroupPath equals the branch name.
            CFGExtendedSearchUsersSearchHit hit = Assert.Single(Search("UsersSearch", p => p.Searchtext = tag).SearchResultAsList);
            Assert.Equal(user.ToString(), hit.ObjectId);
            Assert.Equal(tag + "Found", hit.LastName);
            Assert.Equal(tag, hit.ConfigGroupPath);
        }

        [Fact]
        public void WithNoLineFilterFindsTheUsersWithoutALineOfAPbx()
        {
            string tag = ModuleHost.Unique(), branch = ModuleHost.NewBranch(tag);
            ATGuid none = NewUser(branch, tag + "None"), unbound = NewUser(branch, tag + "Unbound"), bound = NewUser(branch, tag + "Bound"), dynamic = NewUser(branch, tag + "Dynamic");
            // Four cases: no line, a line with no PBX line, a line bound to a PBX line, and a line
            // with DynamicPrimaryLine on. Only the first two count as having no line.
            AddLine(unbound, null);
            AddLine(bound, ModuleHost.NewPBXLine(ModuleHost.NewPBX(tag, ATTPBXType.TapiPBX), ModuleHost.Digits()));
            AddLine(dynamic, null, true);

            Assert.Equal(Ids(none, unbound), Found(Search("WithNoLine"), none, unbound, bound, dynamic));
        }

        [Fact]
        public void WithLineInactiveFilterFindsTheUsersWithAnInactiveLineOfTheChosenKind()
        {
            string tag = ModuleHost.Unique(), branch = ModuleHost.NewBranch(tag);
            // inactiveLine is created on its own so its state can be reported below.
            ATGuid pbx = ModuleHost.NewPBX(tag, ATTPBXType.TapiPBX), inactiveLine = ModuleHost.NewPBXLine(pbx, ModuleHost.Digits());
            ATGuid open = NewUser(branch, tag + "Open"), inactive = NewUser(branch, tag + "Inactive"), none = NewUser(branch, tag + "None"), disabled = NewUser(branch, tag + "Disabled");
            AddLine(open, ModuleHost.NewPBXLine(pbx, ModuleHost.Digits()));
            AddLine(inactive, inactiveLine);
            // disabled's line sits on a PBX created with the third argument true; this user is
            // expected to be left out.
            AddLine(disabled, ModuleHost.NewPBXLine(ModuleHost.NewPBX(tag + "Off", ATTPBXType.TapiPBX, true), ModuleHost.Digits()));
            // Only this line is reported inactive; open's line has no reported state and stays out
            // of the result.
            ATTLineStateMonitor.Instance.ReportLineState(inactiveLine, CFGTelLineStateInfo.PBXLineState.LineStateInactive);

            Assert.Equal(Ids(inactive), Found(Search("WithLineInactive"), open, inactive, none, disabled));
            // Asking for the Voicemail kind of inactive line finds none of the four users.
            Assert.Empty(Found(Search("WithLineInactive", p => p.InactiveLineFilterDetails = CFGExtendedSearch.eInactiveLineType.Voicemail), open, inactive, none, disabled));
        }

        [Fact]
        public void VoicemailPinSecurityFilterFindsTheUsersWhosePinBreaksThePolicyOfTheCategory()
        {
            string tag = ModuleHost.Unique(), branch = ModuleHost.NewBranch(tag);
            // 111111 repeats one digit, 52 has two digits, and 9182736 is neither; the fourth user
            // gets no PIN and is not expected as a hit.
            ATGuid trivial = NewUser(branch, tag + "Trivial", u => u.VoicemailPin = "111111");
            ATGuid tooShort = NewUser(branch, tag + "Short", u => u.VoicemailPin = "52");
            ATGuid good = NewUser(branch, tag + "Good", u => u.VoicemailPin = "9182736");
            ATGuid none = NewUser(branch, tag + "None");

            Assert.Equal(Ids(trivial, tooShort), Found(Search("VoicemailPINSecurity"), trivial, tooShort, good, none));
            // The default category finds both bad PINs, while TooShort keeps only the two-digit
            // one.
            Assert.Equal(Ids(tooShort), Found(Search("VoicemailPINSecurity", p => p.VoicemailPinSecurityCategory = "TooShort"), trivial, tooShort, good, none));
            // An unknown category fails the search, and the error message names it.
            Assert.Contains("Bogus", ModuleHost.Error(Run("ExtendedSearch.ActionIdSearch", new CFGExtendedSearch { SearchFilterType = "VoicemailPINSecurity", VoicemailPinSecurityCategory = "Bogus" })));
        }

        [Fact]
        public void PasswordComplexityFilterFindsThePasswordUsersBelowTheRequiredComplexity()
        {
            string tag = ModuleHost.Unique(), branch = ModuleHost.NewBranch(tag);
            ATGuid weak = NewUser(branch, tag + "Weak", u => SetPassword(u, "abcdef"));
            ATGuid strong = NewUser(branch, tag + "Strong", u => SetPassword(u, "Abc12345x"));
            ATGuid noPasswordLogin = NewUser(branch, tag + "NoLogin", u => { SetPassword(u, "abcdef"); u.AllowXServerLogin = false; });
            // With the starting policy none of the three counts as too weak.
            Assert.Empty(Found(Search("PasswordComplexity"), weak, strong, noPasswordLogin));

            // the branch's default config group now asks for high complexity
            string configGroup = ModuleHost.FromPath(tag);
            // Reads the config group of the branch to get the Guid of its password complexity
            // template.
            var group = ModuleHost.Parameter<CALBEREL.Atlas.Visualization.Config.ConfigGroup.CFGConfigGroup>("ActionManager.Container", "ConfigGroup.ActionProperties", branch, configGroup);
            string template = group.GuidPasswordComplexity.ToString();
            var complexity = ModuleHost.Parameter<CFGTemplatePasswordComplexity>("ActionManager.Template", "Template.ActionIdProperty.PasswordComplexity", configGroup, template);
            complexity.Complexity = ATUserPasswordComplexity.High;
            // Saves the template with High complexity, which tightens the policy for the branch's
            // users.
            ModuleHost.Ok(ModuleHost.Run("ActionManager.Template", "Template.Object", "Template.ActionIdProperty.PasswordComplexity", configGroup, template, complexity));

            // Now only weak is found: strong meets High, and noPasswordLogin is left out with
            // AllowXServerLogin off although its password is as weak.
            Assert.Equal(Ids(weak), Found(Search("PasswordComplexity"), weak, strong, noPasswordLogin));
        }

        [Fact]
        public void MobileControlFilterListsTheCertificatesOfTheChosenPbxAndState()
        {
            string tag = ModuleHost.Unique(), branch = ModuleHost.NewBranch(tag);
            ATGuid first = NewUser(branch, tag + "First"), second = NewUser(branch, tag + "Second");
            ATGuid pbx1 = ModuleHost.NewPBX(tag + "1", ATTPBXType.InterOpMXP), pbx2 = ModuleHost.NewPBX(tag + "2", ATTPBXType.InterOpMXP);
            TMXPCertItem cert1 = TMXPCertManager.Instance.IssueCert(first, pbx1), cert2 = TMXPCertManager.Instance.IssueCert(second, pbx2);
            // Each user has a certificate on its own mobile-control PBX, and only cert2 is set to
            // installed.
            TMXPCertManager.Instance.SetState(cert2.ATGuid, ATTMXPCertState.installed);

            Assert.Equal(new[] { cert1.ATGuid.ToString(), cert2.ATGuid.ToString() }, Certs(Search("MobileControl"), cert1, cert2));
            // Filtering by pbx1 yields a row for first; its CertObjectID and TAN column match
            // cert1, and the TAN column's name comes from the resource text.
            DataRow row = Row(Search("MobileControl", p => p.MXPPbxGuid = pbx1.ToString()), first);
            Assert.Equal(cert1.ATGuid.ToString(), row["CertObjectID"]);
            Assert.Equal(cert1.TAN, row[CALBEREL.Atlas.Config.Base.ResX.Ids_ExtendedSearchColTAN]);
            Assert.Equal(new[] { cert2.ATGuid.ToString() }, Certs(Search("MobileControl", p => p.MXPCertState = (int)ATTMXPCertState.installed), cert1, cert2));
            // -1 as the state switches the state filter off, so both certificates appear.
            Assert.Equal(2, Certs(Search("MobileControl", p => p.MXPCertState = -1), cert1, cert2).Length);

            ATGuid fixnet = ModuleHost.NewPBX(tag + "Fix", ATTPBXType.TapiPBX);
            // A PBX of another type is refused as the mobile-control PBX.
            ModuleHost.Error(Run("ExtendedSearch.ActionIdSearch", new CFGExtendedSearch { SearchFilterType = "MobileControl", MXPPbxGuid = fixnet.ToString() }));
        }

        [Fact]
        public void MobileControlPbxListHoldsTheMobileControlPbxsAndTheCertificateStates()
        {
            string tag = ModuleHost.Unique();
            ATGuid mobile = ModuleHost.NewPBX(tag + "Mxp", ATTPBXType.InterOpMXP), fixnet = ModuleHost.NewPBX(tag + "Fix", ATTPBXType.TapiPBX);

            var list = ModuleHost.Parameter<CFGExtendedSearchMobilePBXList>(Manager, "ExtendedSearch.ActionIdGetMobileControlPBXList", s_empty, s_empty);

            Assert.Equal(tag + "Mxp", list.MobilePBXTable[mobile.ToString()]);
            Assert.False(list.MobilePBXTable.ContainsKey(fixnet.ToString()));
            // -1, the value the search takes as any state, is offered next to the real states.
            Assert.True(list.CertStateTable.ContainsKey(-1));
            Assert.True(list.CertStateTable.ContainsKey((int)ATTMXPCertState.installed));
        }

        [Fact]
        public void ClearCertRemovesTheCertificatesFromTheMobileControlSearch()
        {
            string tag = ModuleHost.Unique();
            ATGuid user = NewUser(ModuleHost.NewBranch(tag), tag + "User");
            ATGuid pbx = ModuleHost.NewPBX(tag, ATTPBXType.InterOpMXP);
            // Two certificates for the same user and PBX, so clearing one shows that removal goes
            // by certificate Guid.
            TMXPCertItem cleared = TMXPCertManager.Instance.IssueCert(user, pbx), kept = TMXPCertManager.Instance.IssueCert(user, pbx);
            var param = new CFGExtendedSearchMobileRemoveCert();
            param.Guids.Add(cleared.ATGuid);

            ModuleHost.Ok(Run("ExtendedSearch.ActionIdMobileControlClearCert", param));

            Assert.Equal(new[] { kept.ATGuid.ToString() }, Certs(Search("MobileControl"), cleared, kept));
            // Clearing the same Guid again fails because that certificate is gone.
            ModuleHost.Error(Run("ExtendedSearch.ActionIdMobileControlClearCert", param));
        }

        [Fact]
        public void MobileControlFilterListsTheCertificateOfAUserNoLongerThereWithAnEmptyName()
        {
            string tag = ModuleHost.Unique();
            ATGuid user = NewUser(ModuleHost.NewBranch(tag), tag + "User");
            TMXPCertItem cert = TMXPCertManager.Instance.IssueCert(user, ModuleHost.NewPBX(tag, ATTPBXType.InterOpMXP));
            ATUserManager.Instance.UserDelete(user, false);

            // The certificate still has a row keyed by the deleted user's ID, now with an empty
            // name.
            DataRow row = Row(Search("MobileControl"), user);
            Assert.Equal(cert.ATGuid.ToString(), row["CertObjectID"]);
            Assert.Equal(string.Empty, row[CALBEREL.Atlas.Config.Base.ResX.Ids_ExtendedSearchColName]);
        }

        [Fact]
        public void UpdateCertStatusKeepsTheStateOfCertificatesWhoseTanIsValid()
        {
            string tag = ModuleHost.Unique();
            ATGuid user = NewUser(ModuleHost.NewBranch(tag), tag + "User");
            TMXPCertItem cert = TMXPCertManager.Instance.IssueCert(user, ModuleHost.NewPBX(tag, ATTPBXType.InterOpMXP));

            // Runs the update with a new, empty refresh parameter; a certificate just issued must
            // keep the state available.
            ModuleHost.Ok(Run("ExtendedSearch.ActionIdMobileControlUpdateCertStatus", new CFGExtendedSearchRefreshMobileCert()));

            Assert.Single(Certs(Search("MobileControl", p => p.MXPCertState = (int)ATTMXPCertState.available), cert));
        }

        [Fact]
        public void FmcConfigurationOffersTheSwitchedOnFreeSwitchGateways()
        {
            string tag = ModuleHost.Unique();
            // Three PBXs: FreeSwitch, FreeSwitch created with the third argument true, and TAPI;
            // only the first is offered, keyed by its Guid string with its name.
            ATGuid on = ModuleHost.NewPBX(tag + "On", ATTPBXType.FreeSwitch), off = ModuleHost.NewPBX(tag + "Off", ATTPBXType.FreeSwitch, true), tapi = ModuleHost.NewPBX(tag + "Tapi", ATTPBXType.TapiPBX);

            var param = ModuleHost.Parameter<CFGFMCConfigurationParam>(Manager, "ExtendedSearch.ActionIdFMCConfiguration", s_empty, s_empty);

            Assert.Equal(tag + "On", param.FMCGateways[on.ToString()].Name);
            Assert.False(param.FMCGateways.ContainsKey(off.ToString()));
            Assert.False(param.FMCGateways.ContainsKey(tapi.ToString()));
        }

        [Fact]
        public void MobileControlConfigurationOffersTheMobileControlPbxs()
        {
            string tag = ModuleHost.Unique();
            ATGuid mobile = ModuleHost.NewPBX(tag + "Mxp", ATTPBXType.InterOpMXP), tapi = ModuleHost.NewPBX(tag + "Tapi", ATTPBXType.TapiPBX);

            var param = ModuleHost.Parameter<CFGMobileControlConfigurationParam>(Manager, "ExtendedSearch.ActionIdMobileControlConfiguration", s_empty, s_empty);

            // The mobile-control PBX is offered by its Guid string with its name, and the TAPI PBX
            // is not offered.
            Assert.Equal(tag + "Mxp", param.MobilePBXs[mobile.ToString()].Name);
            Assert.False(param.MobilePBXs.ContainsKey(tapi.ToString()));
        }

        [Fact]
        public void SearchRefusesAnotherParameterAndFindsNothingWithAnUnknownFilter()
        {
            // The search action fails when given a parameter of another type.
            ModuleHost.Error(Run("ExtendedSearch.ActionIdSearch", new CFGExtendedSearchRefreshMobileCert()));

            // An unknown filter type still succeeds but leaves both result forms null, so readers
            // of a result must allow for null.
            var result = (CFGExtendedSearch)ModuleHost.Ok(Run("ExtendedSearch.ActionIdSearch", new CFGExtendedSearch { SearchFilterType = "NoSuchFilter", Searchtext = "a" })).Param;
            Assert.Null(result.SearchResult);
            Assert.Null(result.SearchResultAsList);
        }

        #region helpers

        private static IATVisualActionResult Run(string a_actionId, IATVisualParamObject a_param)
        {
            // Sends the parameter to the ExtendedSearch object type with the empty ID on both
            // sides.
            return ModuleHost.Run(Manager, "ExtendedSearch.ObjectType", a_actionId, s_empty, s_empty, a_param);
        }

        /// <summary>
        /// Starts from the action's own parameter so its defaults are in place, then sets the
        /// filter type, applies the caller's changes and runs the search. The result's Param
        /// carries the hits.
        /// </summary>
        private static CFGExtendedSearch Search(string a_filter, Action<CFGExtendedSearch> a_set = null)
        {
            var param = ModuleHost.Parameter<CFGExtendedSearch>(Manager, "ExtendedSearch.ActionIdSearch", s_empty, s_empty);
            param.SearchFilterType = a_filter;
            a_set?.Invoke(param);
            return (CFGExtendedSearch)ModuleHost.Ok(Run("ExtendedSearch.ActionIdSearch", param)).Param;
        }

        /// <summary>
        /// Returns sorted strings, so Ids(b, a) and Ids(a, b) give the same array and comparisons
        /// ignore order.
        /// </summary>
        private static string[] Ids(params ATGuid[] a_users) => a_users.Select(u => u.ToString()).OrderBy(u => u).ToArray();

        /// <summary>Which of the users the search found (the search runs over the whole directory).</summary>
        private static string[] Found(CFGExtendedSearch a_search, params ATGuid[] a_users)
        {
            // ObjectID cells go through Convert.ToString, so a DBNull cell becomes an empty string
            // and matches no user.
            var found = new HashSet<string>(a_search.SearchResult.Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToString(r["ObjectID"])));
            // Walks the sorted Ids of the given users, so the result is sorted and holds only the
            // users that were found.
            return Ids(a_users).Where(found.Contains).ToArray();
        }

        private static DataRow Row(CFGExtendedSearch a_search, ATGuid a_user)
        {
            // Single fails if the user has no row or several rows.
            return a_search.SearchResult.Tables[0].Rows.Cast<DataRow>().Single(r => Convert.ToString(r["ObjectID"]) == a_user.ToString());
        }

        private static string[] Certs(CFGExtendedSearch a_search, params TMXPCertItem[] a_certs)
        {
            var found = new HashSet<string>(a_search.SearchResult.Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToString(r["CertObjectID"])));
            // Keeps the order of a_certs instead of sorting, so expected arrays list certificates
            // in argument order.
            return a_certs.Select(c => c.ATGuid.ToString()).Where(found.Contains).ToArray();
        }

        private static ATGuid NewUser(string a_branch, string a_lastName, Action<CFGUser> a_set = null) => new ATGuid(ModuleHost.NewUser(a_branch, a_lastName, a_set));

        private static void SetPassword(CFGUser a_user, string a_password)
        {
            // Password and confirmation get the same value, and PasswordChanged is set with them.
            a_user.Password = a_user.PasswordConfirm = a_password;
            a_user.PasswordChanged = true;
        }

        /// <summary>Gives the user a primary virtual line on the PBX line (none: a line without a PBX line), as the user dialog saves it.</summary>
        private static void AddLine(ATGuid a_user, ATGuid a_pbxLine, bool a_dynamic = false)
        {
            const string lineManager = "ActionManager.TelConfig.ActionManagerVirtualLine";
            // Starts from the user's current lines and adds one, so lines already there are kept.
            var lines = ModuleHost.Parameter<CFGVirtualLineCollectionParam>(lineManager, "VirtualLine.ActionGetVirtualLines", s_empty, a_user.ToString());
            // A null a_pbxLine is stored as the empty ATGuid, which is the case of a line with no
            // PBX line.
            var line = new CFGVirtualLineParm(0) { Guid = ATGuid.NewGuid(), LineOwnerGuid = a_user, RealLineGuid = a_pbxLine ?? ATGuid.EmptyGuid() };
            lines.VirtualLines.Add(line.Guid, line);
            // DynamicPrimaryLine is a setting of the whole collection, not of the added line.
            lines.DynamicPrimaryLine = a_dynamic;
            ModuleHost.Ok(ModuleHost.Run(lineManager, "Type.VirtualLine", "VirtualLine.ActionVirtualLineModify", s_empty, a_user.ToString(), lines));
        }

        #endregion
    }
}
