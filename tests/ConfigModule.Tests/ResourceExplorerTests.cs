/*
 * Calls the resource explorer's helper methods through its contract interface, one area per test:
 * languages, users of branches and config groups, PBX checks, server files and folders, the HTTP
 * check, the configuration assistant and the administrator count. Objects the tests need are
 * created with ModuleHost helpers under unique names, so repeated runs against the same server
 * state do not collide. Tests that change shared settings or the file system restore them in
 * finally blocks. Others keep their new objects and assert only relative to values read
 * beforehand.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Telephony.Config;
using CALBEREL.Atlas.UMS;
using CALBEREL.Atlas.User.Language;
using CALBEREL.Atlas.Visualization.Config;
using CALBEREL.Atlas.Visualization.Wcf.Contracts.Config;
using Xunit;
using ResX = CALBEREL.Atlas.Config.Base.ResX;

namespace ConfigModule.Tests
{
    /// <summary>The admin client's helper calls of the ResourceExplorer (ICFGResourceExplorerContract), a test a purpose.</summary>
    public class ResourceExplorerTests
    {
        /// <summary>
        /// The ModuleHost explorer, seen through the contract interface the tests call.
        /// </summary>
        private static ICFGResourceExplorerContract Explorer => ModuleHost.Explorer;

        /// <summary>
        /// Reads and restores the signed-in administrator's language directly, without going
        /// through the explorer.
        /// </summary>
        private static IATUserLanguageManager Languages => CALBEREL.Atlas.Config.Base.User.UserLanguageManager;

        [Fact]
        public void LanguagesAreTheServersAndTheDefaultIsSetOnlyOnce()
        {
            Assert.Equal(new[] { "de", "en" }, Explorer.GetSupportedAdminLanguages().Keys.OrderBy(k => k));
            // Runs in a separate application domain whose ATInstallation.Features setting is
            // "ManagerCore". The lambda stores the sorted keys as the domain's "Result". In the
            // tests' own domain, the next line expects an empty list.
            Assert.Equal(new[] { "de", "en" }, (string[])ModuleHost.InServer("ATInstallation.Features", "ManagerCore", () => AppDomain.CurrentDomain.SetData("Result", Explorer.GetDefaultAnnouncementLanguages().Keys.OrderBy(k => k).ToArray())));
            Assert.Empty(Explorer.GetDefaultAnnouncementLanguages());

            // the first default language set is kept
            string defaultLanguage = Explorer.GetUserDefaultLanguage();
            Explorer.SetUserDefaultLanguage("fr");
            Explorer.SetUserDefaultLanguage("it");
            // If no default existed yet, "fr" is kept and "it" ignored. If a default was already
            // set, both calls leave it as it was.
            Assert.Equal(defaultLanguage.Length == 0 ? "fr" : defaultLanguage, Explorer.GetUserDefaultLanguage());

            // other is whichever of "de" and "en" the administrator is not using, so setting it is
            // a real change.
            string adminLanguage = Languages.GetUserLanguage(ATAuthenticationServices.ClientIdentity.UserGuid), other = adminLanguage == "de" ? "en" : "de";
            try
            {
                Explorer.SetUserLanguage(other);
                Assert.Equal(other, Languages.GetUserLanguage(ATAuthenticationServices.ClientIdentity.UserGuid));
            }
            finally
            {
                // Restored through the language manager even if the assertion fails.
                Languages.ChangeUserLanguage(ATAuthenticationServices.ClientIdentity.UserGuid, adminLanguage);
            }
        }

        [Fact]
        public void UsersOfABranchAndOfAConfigGroupAndTheContainerOfNewUsers()
        {
            string name = ModuleHost.Unique();
            // The branch's own name is its path, so FromPath(name) gives the branch's default
            // config group.
            string branch = ModuleHost.NewBranch(name), defaultGroup = ModuleHost.FromPath(name), group = ModuleHost.NewConfigGroup(branch, ModuleHost.Unique());
            string first = ModuleHost.NewUser(defaultGroup, "First"), second = ModuleHost.NewUser(defaultGroup, "Second"), other = ModuleHost.NewUser(group, "Other");

            // Keys are user GUIDs. The config-group call lists only the two users of the default
            // group, while the branch call also includes the user of the other group.
            Assert.Equal(new[] { first, second }.OrderBy(g => g), Explorer.GetUsersForConfigGroup(defaultGroup).Keys.OrderBy(g => g));
            Assert.Equal(new[] { first, other, second }.OrderBy(g => g), Explorer.GetUsersForBranch(branch).Keys.OrderBy(g => g));
            Assert.Contains("Other", Explorer.GetUsersForBranch(branch)[other]);
            // An unknown group id gives an empty result rather than an error.
            Assert.Empty(Explorer.GetUsersForConfigGroup("no group"));

            // For a branch, new users go into its default group; for a config group, into that
            // group itself.
            Assert.Equal(defaultGroup, Explorer.GetUserContainerId(branch));
            Assert.Equal(group, Explorer.GetUserContainerId(group));
        }

        [Fact]
        public void PBXTypeChecksTellTheConfigOfEachTypeAndTestAPBXWithoutKeepingIt()
        {
            Dictionary<int, int> mapping = Explorer.GetPBXTypeMappingList();
            // Each PBX type maps to the same config value the PBX manager computes. The default
            // type has no entry.
            Assert.Equal((int)ATTPBXManager.Instance.PBXTypeToPBXConfig(ATTPBXType.FreeSwitch), mapping[(int)ATTPBXType.FreeSwitch]);
            Assert.False(mapping.ContainsKey((int)ATTPBXType.PBX_TYPE_DEFAULT));

            // Counted first to show that CheckPBX does not leave a PBX behind.
            int pbxs = ATTPBXManager.Instance.Query(ATTPBXQueryParam.All, string.Empty).Count;
            // A successful check answers "OK:" followed by text that includes host:port. A missing
            // host IP answers "FF:" followed by a sentence built from the field's resource text.
            string result = Explorer.CheckPBX((int)ATTPBXType.TapiPBX, "127.0.0.1", "4000", "pw", "user", null, null, null, false, false, null, "49", "89", "1234", "3", "0");
            Assert.StartsWith("OK:", result);
            Assert.Contains("127.0.0.1:4000", result);
            Assert.Equal("FF:The PBX needs a " + ResX.Ids_PBXHostIP + ".", Explorer.CheckPBX((int)ATTPBXType.TapiPBX, string.Empty, "4000", "pw", "user", null, null, null, false, false, null, "49", "89", "1234", "3", "0"));
            Assert.Equal(pbxs, ATTPBXManager.Instance.Query(ATTPBXQueryParam.All, string.Empty).Count);
        }

        [Fact]
        public void FileSystemChecksReadTheServersFilesAndTheFoldersAboveThem()
        {
            // A unique temp folder per run, deleted recursively in finally.
            string folder = Path.Combine(Path.GetTempPath(), ModuleHost.Unique());
            string file = Path.Combine(folder, "server.txt");
            Directory.CreateDirectory(folder);
            File.WriteAllText(file, "Atlas");
            try
            {
                Assert.Equal("Atlas", Encoding.UTF8.GetString(Explorer.GetServerFile(file)));
                // A missing file gives null rather than an exception.
                Assert.Null(Explorer.GetServerFile(file + ".missing"));

                Assert.True(Explorer.CheckReadPermissions(folder));
                Assert.True(Explorer.CheckReadPermissions(file));
                Assert.False(Explorer.CheckReadPermissions(file + ".missing"));
                // A blank path is reported as not readable.
                Assert.False(Explorer.CheckReadPermissions(" "));

                // The result lists the file by name only, then each folder above it by full path,
                // ending at the root. For example, temp\X\server.txt gives "File:server.txt",
                // "Folder:temp\X", "Folder:temp", … , "Folder:<root>". A missing file gives an
                // empty list.
                string[] hierarchy = Explorer.GetPathHierarchy("File", file, default, null, null, null);
                Assert.Equal(new[] { "File:server.txt", "Folder:" + folder, "Folder:" + Path.GetDirectoryName(folder) }, hierarchy.Take(3));
                Assert.Equal("Folder:" + Path.GetPathRoot(folder), hierarchy.Last());
                Assert.Empty(Explorer.GetPathHierarchy("File", file + ".missing", default, null, null, null));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void CheckOliveReachesTheAddressAndTellsTheAnswer()
        {
            // Binding to port 0 lets the system choose a free port. The probe is stopped so the
            // HttpListener can take that same port.
            var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            // Background thread that answers 200 for /olive and 404 for anything else. Once the
            // listener is stopped, GetContext throws, which ends the loop.
            var server = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = listener.GetContext();
                        context.Response.StatusCode = context.Request.Url.AbsolutePath == "/olive" ? 200 : 404;
                        context.Response.Close();
                    }
                }
                catch (Exception)
                {
                    // the listener was stopped
                }
            }) { IsBackground = true };
            server.Start();
            try
            {
                // "1" means the address answered. For a 404, the answer contains the status code.
                Assert.Equal("1", Explorer.CheckOlive("http://localhost:" + port + "/olive", null, 0, false, default, null, null));
                Assert.Contains("404", Explorer.CheckOlive("http://localhost:" + port + "/missing", null, 0, false, default, null, null));
            }
            finally
            {
                listener.Stop();
            }

            // After the listener stops, the same address no longer gives "1".
            Assert.NotEqual("1", Explorer.CheckOlive("http://localhost:" + port + "/olive", null, 0, false, default, null, null));
        }

        [Fact]
        public void ConfigurationAssistantRefusesAMissingCountryCodeAndSetsUpTheServerOnce()
        {
            string adminLanguage = Languages.GetUserLanguage(ATAuthenticationServices.ClientIdentity.UserGuid);
            // The defaults are read, changed, and sent back as the same session object.
            CFGWizardSetupSession session = Explorer.GetDefaultConfigurationAssistentDatas();
            Assert.True(session.InstalledUserManagement);
            Assert.False(session.IsEssentialsProduct);

            session.BranchSettings.CountryCode = null;
            // A missing country code is refused with its resource text as the exception message,
            // and the assistant is not marked as started.
            Assert.Equal(ResX.Ids_DialParamCountryCodeMissing, Assert.ThrowsAny<Exception>(() => Explorer.SetConfigurationAssistentDatas(session)).Message);
            Assert.False(Explorer.IsConfigurationAssistentAlreadyStarted());

            // A unique branch name, so the branch the assistant creates can be found in the tree
            // afterwards.
            string branch = ModuleHost.Unique();
            session.BranchSettings.BranchName = branch;
            session.BranchSettings.CountryCode = 49;
            session.BranchSettings.AreaCode = 89;
            session.BranchSettings.HomeNumber = 4711;
            session.ServerSettings.AdminLanguage = adminLanguage;
            session.ServerSettings.AnnouncementLanguage = "en";
            Explorer.SetConfigurationAssistentDatas(session);

            Assert.True(Explorer.IsConfigurationAssistentAlreadyStarted());
            Assert.Contains(ModuleHost.Tree(), n => n.Name == branch && n.ObjectType == "Branch.ObjectType");
            CFGWizardSetupSession read = Explorer.GetDefaultConfigurationAssistentDatas();
            Assert.Equal(new int?[] { 49, 89, 4711 }, new[] { read.BranchSettings.CountryCode, read.BranchSettings.AreaCode, read.BranchSettings.HomeNumber });
            // The announcement language is applied in the background, so Eventually polls for up
            // to ten seconds.
            Assert.True(ModuleHost.Eventually(() => UMSWorkflowManager.Instance.DefaultAnnouncementLanguage == "en"));
        }

        [Fact]
        public void AdminGetCountCountsTheAdministrators()
        {
            // The count is relative, since earlier tests may already have added administrators.
            // One new administrator must raise it by one.
            int count = Explorer.AdminGetCount();
            AdministratorTests.NewAdmin(ModuleHost.Unique());
            Assert.Equal(count + 1, Explorer.AdminGetCount());
        }
    }
}
