/*
 * Tests the Graph app objects and the Graph settings through ModuleHost. Apps are created by the
 * container manager's New action from NewParam values derived from one unique name. Their
 * properties, deletion and test run go through the app manager with the app id as the object id.
 * Create ties these together: it runs New, then returns the one listed object with that exact
 * name, so every later step works with the id the listing shows. The full-text listing helper is
 * also how tests check what exists afterwards. Settings live under their own manager and
 * container, and one action id both reads and writes them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config.Administrator;
using CALBEREL.Atlas.Visualization.Config.Graph;
using Xunit;

namespace ConfigModule.Tests
{
    public class GraphTests
    {
        private const string ContainerManager = "ActionManager.GraphApp.Container";
        private const string AppManager = "ActionManager.GraphApp";
        /// <summary>
        /// Container id of the Graph apps. The container manager and the app manager both use it,
        /// the app manager with the app id as object id.
        /// </summary>
        private const string Container = "00000000-0000-0000-0002-000000000410";
        private const string ContainerType = "Graph.App.Container.ObjectType";
        private const string AppType = "Graph.App.ObjectType";
        private const string SettingsManager = "ActionManager.GraphSettings.Container";
        /// <summary>
        /// Container id used only for the Graph settings.
        /// </summary>
        private const string SettingsContainer = "00000000-0000-0000-0001-000000000405";

        [Fact]
        public void NewAppIsListedWithWhatWasEntered()
        {
            string name = ModuleHost.Unique();
            IATVisualObject listed = Create(name);

            // ObjectData of a listed app holds the full CFGGraphApp, so the entered values can be
            // checked without loading the properties.
            var data = (CFGGraphApp)listed.ObjectData;
            Assert.Equal(AppType, listed.ObjectType);
            Assert.Equal("about " + name, listed.Description);
            Assert.Equal(name + ".example.org", data.Tenant);
            Assert.Equal("client-" + name, data.AppId);
            Assert.Equal("secret-" + name, data.ClientSecret);
            Assert.Equal("https://" + name + ".example.org/auth", data.AuthorizationRedirectUrl);
            // The server assigns the Id. The listing's ID is the string form of that same Guid.
            Assert.NotEqual(Guid.Empty, data.Id);
            Assert.Equal(data.Id.ToString(), listed.ID);
        }

        [Fact]
        public void ChangedPropertiesAreReadBack()
        {
            string name = ModuleHost.Unique();
            string id = Create(name).ID;

            // Properties loads the stored values. The same parameter is then changed and sent back
            // through ActionIdProperties with the app id.
            CFGGraphApp param = Properties(id);
            Assert.Equal(name, param.Displayname);
            Assert.Equal("secret-" + name, param.ClientSecret);
            param.Displayname = name + "_renamed";
            param.ClientSecret = "other-secret";
            ModuleHost.Ok(ModuleHost.Run(AppManager, AppType, "Graph.App.ActionIdProperties", Container, id, param));

            CFGGraphApp read = Properties(id);
            Assert.Equal(name + "_renamed", read.Displayname);
            Assert.Equal("other-secret", read.ClientSecret);
            // Tenant was not touched and must come back unchanged.
            Assert.Equal(name + ".example.org", read.Tenant);
            // Filtering by the old name still finds the app because the new name contains it. The
            // listing Name follows the new Displayname.
            Assert.Equal(name + "_renamed", Assert.Single(List(name), r => r.ID == id).Name);
        }

        [Fact]
        public void PropertiesOfAnAppDeletedMeanwhileAreRefusedOnlyWhenChanged()
        {
            string id = Create(ModuleHost.Unique()).ID;
            CFGGraphApp param = Properties(id);
            ModuleHost.Ok(Delete(id));

            // Sending the unchanged parameter for a deleted app still succeeds. Only after the
            // Description changes is the save refused with "does not exist".
            ModuleHost.Ok(ModuleHost.Run(AppManager, AppType, "Graph.App.ActionIdProperties", Container, id, param));
            param.Description = "changed";
            Assert.Contains("does not exist", ModuleHost.Error(ModuleHost.Run(AppManager, AppType, "Graph.App.ActionIdProperties", Container, id, param)));
            // The refused save must not bring the deleted app back into the listing.
            Assert.DoesNotContain(List(), r => r.ID == id);
        }

        [Fact]
        public void DeletedAppIsGoneFromTheListingAndCannotBeDeletedTwice()
        {
            string name = ModuleHost.Unique();
            string id = Create(name).ID;

            ModuleHost.Ok(Delete(id));
            Assert.DoesNotContain(List(), r => r.ID == id);
            // A second delete of the same id fails, and the error names that id.
            Assert.Contains(id, ModuleHost.Error(Delete(id)));

            // the administrator log names the app, resolved while it still existed
            const string log = "Administrator.Log.Container";
            // Searches the administrator log container by the app's name. ChangedObject must be
            // the name, even though the app no longer exists.
            Assert.Contains(ModuleHost.Listing("00000000-0000-0000-0001-0000000002A0", log, ModuleHost.Filter(log, "Filter.Administrators.Log.Fulltext", name)),
                r => ((CFGAdministratorLog)r.ObjectData).ChangedObject == name);
        }

        [Fact]
        public void DeleteMultipleRemovesTheSelectedAppsOnly()
        {
            string tag = ModuleHost.Unique();
            string first = Create(tag + "_1").ID;
            string second = Create(tag + "_2").ID;
            string kept = Create(tag + "_3").ID;

            // The selection also holds a random Guid that belongs to no app. The action still
            // succeeds, so unknown ids in the selection do not stop it.
            var selection = new ATVisualParamObjectMultiSelect(new[] { first, second, Guid.NewGuid().ToString() });
            ModuleHost.Ok(ModuleHost.Run(ContainerManager, ContainerType, "Graph.App.Container.ActionIdDeleteMultiple", Container, string.Empty, selection));

            // Of the three apps sharing the tag, only the unselected third one remains.
            Assert.Equal(new[] { kept }, List(tag).Select(r => r.ID));
        }

        [Fact]
        public void TestSignsInWithTheStoredTenantClientIdAndSecret()
        {
            CFGGraphApp app = Properties(Create(ModuleHost.Unique()).ID);

            // Ok returns the action result, and its Param is the evaluation result. The Error text
            // is passed as the assertion message so a failure shows why.
            var result = (CFGGraphAppEvaluationResult)ModuleHost.Ok(Test(app)).Param;
            Assert.False(result.ContainsFatalErrors, result.Error);
            Assert.Null(result.Error);
            Assert.True(result.IsCorrectlyConfiguredForVDir);
            Assert.True(result.IsCorrectlyConfiguredForCalendarSync);
        }

        [Fact]
        public void NewAppWithoutSecretIsRefusedAndNotListed()
        {
            string name = ModuleHost.Unique();
            CFGGraphApp param = NewParam(name);
            param.ClientSecret = string.Empty;

            // Creating an app with an empty secret must fail. The listing filtered by its name
            // then shows nothing was created.
            ModuleHost.Error(ModuleHost.Run(ContainerManager, ContainerType, "Graph.App.Container.ActionIdNew", Container, string.Empty, param));
            Assert.Empty(List(name));
        }

        [Fact]
        public void FulltextFilterMatchesNameAndDescriptionOnly()
        {
            string tag = ModuleHost.Unique();
            IATVisualObject app = Create(tag);
            string other = Create(ModuleHost.Unique()).ID;

            // The tag filter finds only the app whose name contains the tag. The other app has its
            // own unique name and is not matched.
            Assert.Equal(new[] { app.ID }, List(tag).Select(r => r.ID));
            // The AppId "client-" + tag appears in neither the name nor the description ("about "
            // + tag), so this filter finds nothing.
            Assert.Empty(List("client-" + tag));
            // Without a filter the other app is listed too.
            Assert.Contains(List(), r => r.ID == other);
        }

        [Fact]
        public void SettingsAreReadBack()
        {
            string domain = ModuleHost.Unique() + ".example.org";
            CFGGraphSettings param = Settings();
            param.Domain = domain;
            param.NotificationsActivated = true;
            param.NotificationsUrl = "https://" + domain + "/notify";
            // The listener host is saved but not checked on read-back.
            param.NotificationsListenerHost = "localhost";
            param.NotificationsListenerPort = 8443;
            ModuleHost.Ok(RunSettings(param));

            CFGGraphSettings read = Settings();
            Assert.Equal(domain, read.Domain);
            Assert.True(read.NotificationsActivated);
            Assert.Equal("https://" + domain + "/notify", read.NotificationsUrl);
            Assert.Equal(8443, read.NotificationsListenerPort);
        }

        private static CFGGraphApp NewParam(string a_name)
        {
            // Starts from the New action's default parameter, with an empty object id, then
            // derives every field from a_name. Tests can therefore rebuild the expected values
            // from the name alone.
            CFGGraphApp param = ModuleHost.Parameter<CFGGraphApp>(ContainerManager, "Graph.App.Container.ActionIdNew", Container, string.Empty);
            param.Displayname = a_name;
            param.Description = "about " + a_name;
            param.Tenant = a_name + ".example.org";
            param.AppId = "client-" + a_name;
            param.ClientSecret = "secret-" + a_name;
            param.AuthorizationRedirectUrl = "https://" + a_name + ".example.org/auth";
            return param;
        }

        /// <summary>Creates the app through its action and returns it as the listing shows it.</summary>
        private static IATVisualObject Create(string a_name)
        {
            ModuleHost.Ok(ModuleHost.Run(ContainerManager, ContainerType, "Graph.App.Container.ActionIdNew", Container, string.Empty, NewParam(a_name)));
            // Single with a predicate fails if no listed app, or more than one, has exactly this
            // name.
            return Assert.Single(List(a_name), r => r.Name == a_name);
        }

        private static CFGGraphApp Properties(string a_id) => ModuleHost.Parameter<CFGGraphApp>(AppManager, "Graph.App.ActionIdProperties", Container, a_id);

        /// <summary>
        /// Delete sends no parameter, only the app id as object id.
        /// </summary>
        private static IATVisualActionResult Delete(string a_id) => ModuleHost.Run(AppManager, AppType, "Graph.App.ActionIdDelete", Container, a_id, null);

        /// <summary>
        /// The test action receives the whole app parameter and uses its Id as the object id.
        /// </summary>
        private static IATVisualActionResult Test(CFGGraphApp a_app) => ModuleHost.Run(AppManager, AppType, "Graph.App.ActionIdTest", Container, a_app.Id.ToString(), a_app);

        private static CFGGraphSettings Settings() => ModuleHost.Parameter<CFGGraphSettings>(SettingsManager, "Graph.Settings.Container.ActionIdSettings", SettingsContainer, string.Empty);

        private static IATVisualActionResult RunSettings(CFGGraphSettings a_param) => ModuleHost.Run(SettingsManager, "Graph.Settings.Container.ObjectType", "Graph.Settings.Container.ActionIdSettings", SettingsContainer, string.Empty, a_param);

        /// <summary>The listing of the Graph apps container, filtered by the full text when one is given.</summary>
        private static List<IATVisualObject> List(string a_fulltext = null)
        {
            // A null full text means no filter, so every app in the container is listed.
            return ModuleHost.Listing(Container, ContainerType, a_fulltext == null ? null : ModuleHost.Filter(ContainerType, "Filter.Graph.Apps.Fulltext", a_fulltext));
        }
    }
}
