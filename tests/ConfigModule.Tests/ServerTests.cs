/*
 * Exercises the server configuration actions through ModuleHost: server information and settings,
 * the e-mail gateway, locking users for password complexity, and the generic listings of
 * appointment states, IP address info, PBXs, lines and users. Each test reads a parameter object
 * with ModuleHost.Parameter, changes it, sends it back with ModuleHost.Run and reads again to see
 * what was stored. ModuleHost.Ok and ModuleHost.Error check an action's result and hand back its
 * parameter or its error text. The private helpers at the end bind each action to its manager, its
 * object type and the empty-GUID ids.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using CALBEREL.Atlas;
using CALBEREL.Atlas.License;
using CALBEREL.Atlas.MessageStore;
using CALBEREL.Atlas.Telephony.Config;
using CALBEREL.Atlas.UserPresence;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using CALBEREL.Atlas.Visualization.Config.Server;
using CALBEREL.Atlas.Visualization.Config.User;
using Xunit;
using ResX = CALBEREL.Atlas.Config.Base.ResX;

namespace ConfigModule.Tests
{
    public class ServerTests
    {
        /// <summary>
        /// Manager names and action ids shared by the helpers below; Settings and Gateway serve
        /// both to read a parameter and to run the save action.
        /// </summary>
        private const string Server = "ActionManager.AtlasServer";
        private const string Generic = "ActionManager.Generic";
        private const string Listings = "ActionManager.RecourceEnumeration";
        private const string Information = "AtlasServer.Settings.ActionServerInformation";
        private const string Settings = "AtlasServer.Settings.ActionServerSettings";
        private const string Gateway = "AtlasServer.EMailGateway.ActionEMailGatewaySettings";
        /// <summary>
        /// Object and parent id passed with every server action here: the string form of the empty
        /// ATGuid.
        /// </summary>
        private static readonly string Empty = ATGuid.EmptyGuid().ToString();

        [Fact]
        public void ServerInformationShowsThisServersSystemIdAndTheMissingLicence()
        {
            // Info reads the information parameter afresh on each call, so a later call sees the
            // administrator added in between.
            var info = Info();
            // The identifier shown must equal the SystemId of the installed licence package.
            Assert.Equal(ATLicenseConfiguration.Instance.GetInstalledLicensePackage().SystemId, info.ComputerIdentifier);
            // Matching on icense accepts a warning whether it writes License or license.
            Assert.Contains(info.HealthManagerWarnings, w => w.Contains("icense"));

            // a super administrator with an e-mail address can have a forgotten password reset
            AdministratorTests.NewAdmin(ModuleHost.Unique(), a => { a.EMail = a.Accountname + "@example.test"; a.RoleSuperadmin = true; });
            Assert.True(Info().SuperadminWithEMailExists);
        }

        [Fact]
        public void ServerSettingsSavedAreReadBackWithoutTheProxyPassword()
        {
            // Starting from the stored settings means every field not set below is sent back
            // unchanged.
            var param = ReadSettings();
            string host = ModuleHost.Unique().ToLowerInvariant() + ".example.test";
            // Inverting the stored value makes the read-back check prove a save happened, whatever
            // the starting state.
            param.AllowAutoLogon = !param.AllowAutoLogon;
            param.ProxyEnabled = true;
            // The binding is one string, but it reads back split: host:8080 comes back as
            // ProxyHost host and ProxyPort 8080.
            param.ProxyBinding = host + ":8080";
            param.ProxyAuthentication = true;
            // This flag is what makes ProxyAuthenticationMode read back as UsernamePassword.
            param.ProxyAuthenticationModeUsernamePassword = true;
            param.ProxyAuthenticationUsername = "proxyuser";
            param.ProxyAuthenticationPassword = "secret";
            param.UrlDocumentation = "https://" + host + "/docs";
            // An empty mobile URL is stored as its default: the parameter returned by the save has
            // UrlMobile equal to UrlMobileDefault.
            param.UrlMobile = string.Empty;
            // The cast relies on the save answering with the settings object as its parameter.
            var saved = (CFGAtlasServerSettings)ModuleHost.Ok(RunSettings(param)).Param;
            Assert.Equal(saved.UrlMobileDefault, saved.UrlMobile);

            var read = ReadSettings();
            Assert.Equal(param.AllowAutoLogon, read.AllowAutoLogon);
            Assert.Equal(new object[] { true, host, 8080, true, ATProxyAuthenticationMode.UsernamePassword, "proxyuser" },
                new object[] { read.ProxyEnabled, read.ProxyHost, read.ProxyPort, read.ProxyAuthentication, read.ProxyAuthenticationMode, read.ProxyAuthenticationUsername });
            // The stored proxy password is not handed back; reading gives a mask of asterisks in
            // its place.
            Assert.Equal("***************", read.ProxyAuthenticationPassword);
            Assert.Equal("https://" + host + "/docs", read.UrlDocumentation);
        }

        [Fact]
        public void ServerSettingsRefuseBadBindingsAndAProxyWithoutUser()
        {
            // Remembered so the end of the test can show that the three refused saves stored
            // nothing.
            string before = ReadSettings().UrlDocumentation;
            // Port 0 is refused as a proxy binding even with a host given.
            Assert.Equal(ResX.Ids_ActionServerSettingsProxyErrorBinding, SaveSettings(p => { p.ProxyEnabled = true; p.ProxyHost = "proxy.example.test"; p.ProxyPort = 0; }));
            Assert.Equal(ResX.Ids_ActionServerSettingsProxyErrorUsername, SaveSettings(p =>
            {
                p.ProxyEnabled = p.ProxyAuthentication = p.ProxyAuthenticationModeUsernamePassword = true;
                p.ProxyBinding = "proxy.example.test:8080";
                // A user name made only of a blank counts as missing once username/password
                // authentication is on.
                p.ProxyAuthenticationUsername = " ";
            }));
            // A host containing a space fails the published-server binding check.
            Assert.Equal(ResX.Ids_ActionServerSettingsPublishedServerErrorBinding, SaveSettings(p => { p.PublishServer = true; p.PublishedServerHost = "bad host"; p.PublishedServerPort = 443; }));
            Assert.Equal(before, ReadSettings().UrlDocumentation);
        }

        [Fact]
        public void XmppDomainIsNotChangedWhileAnotherChangeIsUnderWay()
        {
            string domain = ModuleHost.Unique().ToLowerInvariant() + ".example.test";
            // Marks a domain change as under way; the finally block ends it even if an assertion
            // fails, so later saves are not blocked.
            CALBEREL.Atlas.Federation.FederationSettingsManager.Instance.StartChangingDomain();
            try
            {
                // While the change is marked, a save that sets a new XMPP domain returns an error
                // text instead of null.
                Assert.NotEmpty(SaveSettings(p => p.XmppDomain = domain));
            }
            finally
            {
                CALBEREL.Atlas.Federation.FederationSettingsManager.Instance.FinishChangingDomain();
            }

            // The refused save left the stored domain untouched.
            Assert.NotEqual(domain, ReadSettings().XmppDomain);

            // a change of its own releases the domain again: the next change goes through
            Assert.Null(SaveSettings(p => p.XmppDomain = domain));
            // Prefixing x gives a distinct domain, so the read-back can tell the second save from
            // the first.
            Assert.Null(SaveSettings(p => p.XmppDomain = "x" + domain));
            Assert.Equal("x" + domain, ReadSettings().XmppDomain);
        }

        [Fact]
        public void EMailGatewaySettingsSavedAreReadBack()
        {
            var param = ReadGateway();
            string host = ModuleHost.Unique().ToLowerInvariant() + ".example.test";
            param.UseExternalMailServer = true;
            param.ExternalMailServerAddress = host;
            // The port is a string in this parameter, which lets a non-numeric value reach the
            // server's check.
            param.ExternalMailServerPort = "587";
            param.UsesSMTPAuthentication = true;
            param.SMTPUserName = "mailer";
            param.SMTPPassword = "mailpw";
            param.UsesSMTPEncryption = false;
            param.SenderId = "atlas@" + host;
            param.MeetingSenderDisplayName = "Meetings";
            ModuleHost.Ok(RunGateway(param));

            var read = ReadGateway();
            Assert.Equal(new object[] { true, host, "587", true, "mailer", "mailpw", "atlas@" + host, "Meetings" },
                new object[] { read.UseExternalMailServer, read.ExternalMailServerAddress, read.ExternalMailServerPort, read.UsesSMTPAuthentication, read.SMTPUserName, read.SMTPPassword, read.SenderId, read.MeetingSenderDisplayName });
            Assert.False(read.UsesSMTPEncryption);
            // The mode reads back as Enabled although UsesSMTPEncryption was saved false.
            Assert.Equal(MessageStoreCltDefines.SMTPEncryptionModes.Enabled, read.SMTPEncryptionMode);

            // the integrated server: the external server's settings stay as they were; the test e-mail goes out
            read.UseIntegratedMailServer = true;
            read.ExternalMailServerAddress = "other.example.test";
            // Asks the save to send a test e-mail to the given address; Ok requires that save to
            // succeed.
            read.TestEmail_Send = true;
            read.TestEmail_EmailAddress = "admin@" + host;
            ModuleHost.Ok(RunGateway(read));
            read = ReadGateway();
            Assert.False(read.UseExternalMailServer);
            // The address put into the parameter before the switch is not stored: the one from the
            // first save remains.
            Assert.Equal(host, read.ExternalMailServerAddress);
        }

        [Fact]
        public void EMailGatewayRefusesAPortThatIsNoNumberAndKeepsTheStoredValues()
        {
            var param = ReadGateway();
            // A unique display name saved first marks the stored state, to be compared after the
            // refused save.
            param.MeetingSenderDisplayName = ModuleHost.Unique();
            ModuleHost.Ok(RunGateway(param));

            // A port of abc fails the save; Error returns the text and NotEmpty checks there is
            // one.
            Assert.NotEmpty(ModuleHost.Error(ChangeGateway(p => { p.UseExternalMailServer = true; p.ExternalMailServerAddress = "smtp.example.test"; p.ExternalMailServerPort = "abc"; })));

            // The stored display name is still the one saved before the refused attempt.
            Assert.Equal(param.MeetingSenderDisplayName, ReadGateway().MeetingSenderDisplayName);
        }

        [Fact]
        public void EMailGatewayRunningReportsAPortTakenByAnotherProgram()
        {
            // Port 0 lets the operating system pick a free loopback port; the started listener
            // then holds it so the gateway cannot bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int taken = ((IPEndPoint)listener.LocalEndpoint).Port;
            try
            {
                // ExtendedRow finds the setting row by its name in column 4, and column 5 takes
                // the value: SMTP gets the held port and IMAP a port found free, so only SMTP
                // clashes.
                ModuleHost.Ok(ChangeGateway(p => { ExtendedRow(p, "InternalSmtpPort")[5] = taken.ToString(); ExtendedRow(p, "InternalImapPort")[5] = FreePort().ToString(); }));
                // The running check answers with a text naming the blocked port; if 51234 is held,
                // 51234 appears in it.
                Assert.Contains(taken.ToString(), Running());
                // The same problem shows among the health warnings, prefixed with E-mail gateway:.
                Assert.Contains(Info().HealthManagerWarnings, w => w.StartsWith("E-mail gateway:") && w.Contains(taken.ToString()));
            }
            finally
            {
                // Releasing the port in finally lets the check afterwards succeed and keeps the
                // port from staying held if an assertion fails.
                listener.Stop();
            }

            // With the port free again, the running check answers exactly OK.
            Assert.Equal("OK", Running());
        }

        [Fact]
        public void LockUserListLocksTheListedUsersOnly()
        {
            string branch = ModuleHost.NewBranch(ModuleHost.Unique());
            string first = ModuleHost.NewUser(branch, "Tests"), second = ModuleHost.NewUser(branch, "Tests"), other = ModuleHost.NewUser(branch, "Tests");
            // Only the two listed users are to be locked; the third user in the same branch is the
            // control.
            var param = new CFGPasswordComplexityLockUserList { UserGuids = new List<string> { first, second } };
            ModuleHost.Ok(LockUsers(param));

            foreach (string user in new[] { first, second })
            {
                CFGUser read = UserTests.Properties(user);
                Assert.True(read.Interlock);
                // Locked users carry the password-complexity lock description from the resources.
                Assert.Equal(ResX.Ids_PasswordComplexityLockUser, read.InterlockDescr);
            }

            Assert.False(UserTests.Properties(other).Interlock);
            // A GUID that names no user makes the whole action fail, which Error asserts.
            param.UserGuids = new List<string> { ATGuid.NewGuid().ToString() };
            ModuleHost.Error(LockUsers(param));
        }

        [Fact]
        public void AppointmentStatusListHoldsTheActiveStatesInTheAdministratorsLanguage()
        {
            // The list is keyed by status GUID and maps each active state to its display text.
            var list = ModuleHost.Parameter<CFGAppointmentStatusList>(Generic, "Generic.ActionIdGetAppointmentStatusList", Empty, Empty).AppointmentStatusList;
            // The expected texts depend on the language of the user running the tests: a language
            // code beginning with de selects the German texts.
            bool german = CALBEREL.Atlas.Config.Base.User.UserLanguageManager.GetUserLanguage(CALBEREL.Atlas.Security.ATAuthenticationServices.ClientIdentity.UserGuid).StartsWith("de");
            // Eight entries are expected; adding or removing an active status changes this count.
            Assert.Equal(8, list.Count);
            Assert.Equal(german ? "Verfügbar" : "Available", list[AUPConfigManager.StatusAvailableGuid]);
            Assert.Equal(german ? "Abwesend" : "Away", list[AUPConfigManager.StatusAwayGuid]);
        }

        [Fact]
        public void IPAddressInfoTellsThisMachinesNamesAndAddressesFromOthers()
        {
            // Collects the IPv4 unicast addresses of each interface that is up and not loopback,
            // the addresses the action should count as this machine.
            List<string> addresses = NetworkInterface.GetAllNetworkInterfaces()
                .Where(a => a.OperationalStatus == OperationalStatus.Up && a.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .SelectMany(a => a.GetIPProperties().UnicastAddresses.Select(u => u.Address))
                .Where(a => a.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(a)).Select(a => a.ToString()).ToList();
            foreach (string local in new[] { Dns.GetHostName(), "localhost", "127.0.0.1" }.Concat(addresses))
            {
                Assert.True(IPInfo(local).IsLocalHost, local);
            }

            // A foreign address, a foreign name and an empty string must not count as local.
            foreach (string foreign in new[] { "198.51.100.7", "atlas.example.test", string.Empty })
            {
                Assert.False(IPInfo(foreign).IsLocalHost, foreign);
            }

        }

        [Fact]
        public void PBXListHoldsTheNoPBXRowAndTheEnabledPBXsItMayShow()
        {
            string enabled = ModuleHost.Unique(), inactive = ModuleHost.Unique(), aster = ModuleHost.Unique(), lauder = ModuleHost.Unique();
            ModuleHost.NewPBX(enabled, ATTPBXType.FreeSwitch);
            // The extra true argument creates the PBX that the list must leave out, as the
            // assertions show.
            ModuleHost.NewPBX(inactive, ATTPBXType.FreeSwitch, true);
            ModuleHost.NewPBX(aster, ATTPBXType.ipPBXAster);
            ModuleHost.NewPBX(lauder, ATTPBXType.ipPBXAsteriskLauder);
            // A null request is accepted; the first table of the answer holds one row per entry.
            DataTable table = List("Generic.ActionIdGetPBXList", null).Tables[0];

            // The first row is the fixed no-PBX entry: the empty GUID as ObjectID and the resource
            // text as Name.
            Assert.Equal(new object[] { Empty, ResX.Ids_FilterNoForPBX }, new[] { table.Rows[0]["ObjectID"], table.Rows[0]["Name"] });
            List<string> names = table.Rows.Cast<DataRow>().Select(r => (string)r["Name"]).ToList();
            Assert.Contains(enabled, names);
            Assert.Contains(lauder, names);
            Assert.DoesNotContain(inactive, names);
            // Of these two types only ipPBXAsteriskLauder is listed; ipPBXAster is left out.
            Assert.DoesNotContain(aster, names);
        }

        [Fact]
        public void LineListShowsTheFilteredLinesOfThePBXPageByPage()
        {
            string pbxName = ModuleHost.Unique(), prefix = ModuleHost.Unique();
            ATGuid pbx = ModuleHost.NewPBX(pbxName, ATTPBXType.FreeSwitch);
            // Lines are created out of name order, so sorting by Name, not creation order, decides
            // the pages.
            ModuleHost.NewPBXLine(pbx, "2002", prefix + "_b");
            ModuleHost.NewPBXLine(pbx, "2001", prefix + "_a");
            // Same PBX but a name without the prefix: the name filter drops it.
            ModuleHost.NewPBXLine(pbx, "2003", ModuleHost.Unique());
            // Right name, other PBX: the PBX filter drops it.
            ModuleHost.NewPBXLine(ModuleHost.NewPBX(ModuleHost.Unique(), ATTPBXType.FreeSwitch), "2004", prefix + "_c");

            // Page size 1 with both filters leaves prefix_a and prefix_b; sorted by name, page 1
            // holds prefix_a with number 2001, and there are 2 pages.
            var request = LineRequest(1, ("Filter.Line.PBX", pbx.ToString()), ("Filter.Line.Name", prefix));
            var result = (CFGResourceListResult)ModuleHost.Ok(ModuleHost.Run(Listings, "Generic", "Generic.ActionIdGetLineList", Empty, Empty, request));
            Assert.Equal(2, result.AvailablePages);
            DataRow row = result.ResultParm.ResultData.Tables[0].Rows.Cast<DataRow>().Single();
            // Columns are addressed by the resource texts that title them.
            Assert.Equal(new object[] { prefix + "_a", "2001", pbxName }, new[] { row[ResX.Ids_SelDlgLineName], row[ResX.Ids_SelDlgLineCallNumber], row[ResX.Ids_SelDlgLinePBX] });

            // Reusing the request keeps its ClientSessionId, so page 2 comes from the same
            // listing.
            request.Page = 2;
            Assert.Equal(new[] { prefix + "_b" }, LineNames(request));
        }

        [Fact]
        public void LineListIsKeptForTheSessionUntilRefreshedAndLeavesOutOktellLines()
        {
            string prefix = ModuleHost.Unique();
            ATGuid pbx = ModuleHost.NewPBX(ModuleHost.Unique(), ATTPBXType.FreeSwitch);
            ModuleHost.NewPBXLine(pbx, "3001", prefix + "_a");
            ModuleHost.NewPBXLine(ModuleHost.NewPBX(ModuleHost.Unique(), ATTPBXType.OktellIPTapi), "3002", prefix + "_oktell");
            // With page size 0, every match comes back in one answer, as the expectations here
            // show.
            var request = LineRequest(0, ("Filter.Line.Fulltext", prefix));
            // The line of the second PBX matches the text too but is left out because of that
            // PBX's type.
            Assert.Equal(new[] { prefix + "_a" }, LineNames(request));

            ModuleHost.NewPBXLine(pbx, "3003", prefix + "_b");
            // The line added after the first answer is missing: the listing is kept for the
            // ClientSessionId and not built again.
            Assert.Equal(new[] { prefix + "_a" }, LineNames(request));
            // ForceRefresh makes the listing rebuild, so the new line now shows, sorted after
            // prefix_a.
            request.ForceRefresh = true;
            Assert.Equal(new[] { prefix + "_a", prefix + "_b" }, LineNames(request));

            // a request without paging information is answered too
            List("Generic.ActionIdGetLineList", new CFGResourceListRequestParm { Page = 1 });
        }

        [Fact]
        public void LineListFindsTheLinesByTheDigitsOfTheCallNumberWrittenWithOtherSigns()
        {
            // The Substring calls below need the digit string to be at least six characters long.
            string prefix = ModuleHost.Unique(), digits = ModuleHost.Digits();
            ATGuid pbx = ModuleHost.NewPBX(ModuleHost.Unique(), ATTPBXType.FreeSwitch);
            ModuleHost.NewPBXLine(pbx, digits + "1", prefix + "_a");
            ModuleHost.NewPBXLine(pbx, digits + "2", prefix + "_b");
            // The third line's number comes from its own Digits call and is not expected in either
            // result.
            ModuleHost.NewPBXLine(pbx, ModuleHost.Digits(), prefix + "_c");

            // The same digits written with a plus sign, blanks and brackets: for 1234567 this
            // gives +123 (456) 7.
            string written = "+" + digits.Substring(0, 3) + " (" + digits.Substring(3, 3) + ") " + digits.Substring(6);
            // Only the digits count: both numbers hold the written digits followed by one more, so
            // both lines match.
            Assert.Equal(new[] { prefix + "_a", prefix + "_b" }, LineNames(LineRequest(0, ("Filter.Line.PBX", pbx.ToString()), ("Filter.Line.LineAddress", written))));
            // Appending -2 adds the digit 2, which only the line numbered digits plus 2 still
            // matches.
            Assert.Equal(new[] { prefix + "_b" }, LineNames(LineRequest(0, ("Filter.Line.PBX", pbx.ToString()), ("Filter.Line.LineAddress", written + "-2"))));
        }

        [Fact]
        public void UserGroupListFindsUsersAndBranchesBySearchText()
        {
            string token = ModuleHost.Unique();
            ModuleHost.NewBranch(token);
            string group = ModuleHost.FromPath(token);
            string found = ModuleHost.NewUser(group, token + "_user");
            ModuleHost.NewUser(group, "Other_" + token);
            string locked = ModuleHost.NewUser(group, token + "_locked");
            // Locks one account so that its row can show AccountLocked true.
            ModuleHost.Ok(ModuleHost.Run("ActionManager.User", "User.ObjectType", "User.ActionLockAccount", group, locked, null));

            // With a trailing asterisk, both names starting with the token match, while the user
            // named Other_ plus the token does not.
            DataTable users = UserGroups(token + "*", "User.ObjectType").Tables[0];
            Assert.Equal(new[] { found, locked }.OrderBy(g => g), users.Rows.Cast<DataRow>().Select(r => (string)r["ObjectID"]).OrderBy(g => g));
            DataRow row = users.Select("ObjectID = '" + locked + "'").Single();
            // Name reads as the name given to NewUser, a comma and a first name; the locked user's
            // row has AccountLocked true.
            Assert.Equal(new object[] { "User.ObjectType", token + "_locked, Anna", true }, new[] { row["ObjectType"], row["Name"], row["AccountLocked"] });

            // Asking for users and config groups together also returns the branch, typed as
            // Branch.ObjectType.
            DataTable withGroups = UserGroups(token, "User.ObjectType", "ConfigGroup.ObjectType").Tables[0];
            Assert.Equal("Branch.ObjectType", withGroups.Select("ObjectID = '" + group + "'").Single()["ObjectType"]);
            // An empty search text returns no rows at all.
            Assert.Empty(UserGroups(string.Empty, "User.ObjectType").Tables[0].Rows.Cast<DataRow>());
            // With config groups alone, the token finds nothing, not even the branch returned
            // above.
            Assert.Empty(UserGroups(token, "ConfigGroup.ObjectType").Tables[0].Rows.Cast<DataRow>());
        }

        [Fact]
        public void ListingsRefuseAParameterOfTheWrongType()
        {
            foreach (string action in new[] { "Generic.ActionIdGetUserGroupList", "Generic.ActionIdGetLineList" })
            {
                // A plain string parameter in place of a list request is refused with the
                // wrong-object-type text.
                Assert.Equal(ResX.Ids_ErrActionWrongObjectType, ModuleHost.Error(ModuleHost.Run(Listings, "Generic", action, Empty, Empty, new ATVisualParamString("x"))));
            }

            // A null parameter gets the same refusal from the lock action.
            Assert.Equal(ResX.Ids_ErrActionWrongObjectType, ModuleHost.Error(LockUsers(null)));
        }

        /// <summary>Saves the server settings changed by a_change; null when saved, else the error.</summary>
        private static string SaveSettings(Action<CFGAtlasServerSettings> a_change)
        {
            var param = ReadSettings();
            a_change(param);
            IATVisualActionResult result = RunSettings(param);
            return result.Result == ATVisualServices.EnActionResult.OK ? null : ModuleHost.Error(result);
        }

        /// <summary>
        /// Saving uses the settings object type and the same action id that reading uses.
        /// </summary>
        private static IATVisualActionResult RunSettings(CFGAtlasServerSettings a_param) => ModuleHost.Run(Server, "AtlasServer.Settings.ObjectType", Settings, Empty, Empty, a_param);

        private static CFGAtlasServerSettings ReadSettings() => ModuleHost.Parameter<CFGAtlasServerSettings>(Server, Settings, Empty, Empty);

        private static CFGEMailGatewaySettings ReadGateway() => ModuleHost.Parameter<CFGEMailGatewaySettings>(Server, Gateway, Empty, Empty);

        /// <summary>
        /// Internal rather than private, so other classes of this assembly can call it.
        /// </summary>
        internal static CFGAtlasServerInformation Info() => ModuleHost.Parameter<CFGAtlasServerInformation>(Server, Information, Empty, Empty);

        private static IATVisualActionResult RunGateway(CFGEMailGatewaySettings a_param) => ModuleHost.Run(Server, "AtlasServer.EMailGateway.ObjectType", Gateway, Empty, Empty, a_param);

        /// <summary>
        /// Reads, changes and saves in one step, and returns the raw result so the caller chooses
        /// Ok or Error.
        /// </summary>
        private static IATVisualActionResult ChangeGateway(Action<CFGEMailGatewaySettings> a_change)
        {
            var param = ReadGateway();
            a_change(param);
            return RunGateway(param);
        }

        /// <summary>
        /// Picks the one row whose column 4 equals a_name; Single throws if the name is missing or
        /// repeated.
        /// </summary>
        private static DataRow ExtendedRow(CFGEMailGatewaySettings a_param, string a_name) =>
            a_param.ExtendedSettings.Tables["ExtendedSettings"].Rows.Cast<DataRow>().Single(r => (string)r[4] == a_name);

        /// <summary>
        /// Runs the running check with no parameter and returns its text; the port test expects OK
        /// when nothing blocks the gateway.
        /// </summary>
        private static string Running() => ((ATVisualParamString)ModuleHost.Ok(ModuleHost.Run(Server, "AtlasServer.EMailGateway.ObjectType", "AtlasServer.EMailGateway.ActionEMailGatewayRunning", Empty, Empty, null)).Param).Value;

        /// <summary>
        /// Binds port 0 to get a port the operating system reports free, then releases it at once.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// The host travels as the object id; the parent id stays empty.
        /// </summary>
        private static CFGIPAddressInfo IPInfo(string a_host) => ModuleHost.Parameter<CFGIPAddressInfo>(Generic, "Generic.ActionIdGetIPAddressInfo", Empty, a_host);

        /// <summary>
        /// The parameter type IATVisualParamObject lets tests also send null or a wrong parameter
        /// type.
        /// </summary>
        private static IATVisualActionResult LockUsers(IATVisualParamObject a_param) =>
            ModuleHost.Run("ActionManager.PasswordComplexity", "AtlasServer.PasswordComplexity", "PasswordComplexity.ActionIdLockUserList", Empty, Empty, a_param);

        /// <summary>
        /// Builds a request for page 1 with a fresh paging session and one object filter per
        /// name/value pair.
        /// </summary>
        private static CFGResourceListRequestParm LineRequest(int a_pageSize, params (string Name, string Value)[] a_filters)
        {
            var request = new CFGResourceListRequestParm { Page = 1, PagingInformation = Paging(a_pageSize) };
            foreach ((string name, string value) in a_filters)
            {
                request.AddObjectFilter(new CFGResourceListRequestParm.FilterData(name, value));
            }

            return request;
        }

        private static ATVisualPagingInformation Paging(int a_pageSize)
        {
            // A new ClientSessionId on each call gives each request its own kept listing; a
            // request reused keeps the same session.
            var paging = new ATVisualPagingInformation { ClientSessionId = ModuleHost.Unique(), PageSize = a_pageSize };
            // Sorting by Name ascending fixes the order the tests compare against.
            paging.PagingSortingInfo.Add(new ATVisualPagingColumnSortingInfo { ColumnName = "Name", Ascending = true });
            return paging;
        }

        /// <summary>
        /// Returns the line names of the answered page, in the order the listing gave them.
        /// </summary>
        private static string[] LineNames(CFGResourceListRequestParm a_request) =>
            List("Generic.ActionIdGetLineList", a_request).Tables[0].Rows.Cast<DataRow>().Select(r => (string)r[ResX.Ids_SelDlgLineName]).ToArray();

        private static DataSet UserGroups(string a_search, params string[] a_types)
        {
            // ForceRefresh makes each user search rebuild its list.
            var request = new CFGResourceListRequestParm { Page = 1, PagingInformation = Paging(0), ForceRefresh = true };
            request.AddObjectFilter(new CFGResourceListRequestParm.FilterData("Searchtext", a_search));
            foreach (string type in a_types)
            {
                // Each requested type is put in as both key and value; only these types are
                // searched.
                request.ObjectTypes[type] = type;
            }

            return List("Generic.ActionIdGetUserGroupList", request);
        }

        /// <summary>
        /// Ok asserts success; the cast reaches the DataSet inside the result parameter.
        /// </summary>
        private static DataSet List(string a_actionId, CFGResourceListRequestParm a_request) =>
            ((CFGResourceListResult)ModuleHost.Ok(ModuleHost.Run(Listings, "Generic", a_actionId, Empty, Empty, a_request))).ResultParm.ResultData;
    }
}
