/*
 * Tests the connector actions of the config module from start to finish. Each test asks ModuleHost
 * for an action's parameter object, edits it and runs the action through one of two managers. It
 * then reads the outcome back, either as a fresh parameter or from the container's listing. New
 * connectors come from the container's New actions with an empty object ID. Later actions on a
 * connector pass the ID that the listing shows for it. The helpers NewTextConnector, Listing and
 * Find share this path, and Find needs exactly one listed object per name, so connectors get names
 * from ModuleHost.Unique().
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config.Connector;
using Xunit;

namespace ConfigModule.Tests
{
    public class ConnectorTests
    {
        /// <summary>
        /// Object ID of the connector container that every action in this class runs against and
        /// whose children Listing reads.
        /// </summary>
        private const string Container = "00000000-0000-0000-0000-000000000260";
        /// <summary>
        /// Manager for actions on the container itself, such as its menu and the New actions; these
        /// run with object type Container.Connectors and an empty object ID.
        /// </summary>
        private const string ContainerManager = "ActionManager.ConnectorContainer";
        /// <summary>
        /// Manager for actions on one existing connector; these run with object type
        /// Atlas.Connector and the connector's listed ID.
        /// </summary>
        private const string Manager = "ActionManager.Connector";

        [Fact]
        public void ContainerOffersNewGroupAndOneNewActionPerInstalledTypeWhileTheConnectorModuleRuns()
        {
            // Passes a null third argument and compares only the ActionIDs of the returned menu
            // entries.
            var infos = ModuleHost.Manager(ContainerManager).GetActionInfos(Container, "Container.Connectors", null).ToList();
            List<string> ids = infos.Select(i => i.ActionID).ToList();

            Assert.Contains("Container.Connectors.ActionIdNewGroup", ids);
            Assert.Contains("Container.Connectors.ActionIdNewAD", ids);
            Assert.Contains("Container.Connectors.ActionIdNewTXT", ids);
            // the directory connector module runs: no waiting for its start
            Assert.DoesNotContain("Connector.ActionIdWaitForModuleStart", ids);
            // Running the wait action anyway must fail, which matches its absence from the menu.
            ModuleHost.Error(ModuleHost.Run(ContainerManager, "Container.Connectors", "Connector.ActionIdWaitForModuleStart", Container, string.Empty, null));

            // the group only heads the menu: running it creates no connector
            int count = Listing().Count;
            // The listing count taken before and after the group action must match, so any object
            // created by the group entry would make the test fail.
            ModuleHost.Ok(ModuleHost.Run(ContainerManager, "Container.Connectors", "Container.Connectors.ActionIdNewGroup", Container, string.Empty, null));
            Assert.Equal(count, Listing().Count);
        }

        [Fact]
        public void NewTextFileConnectorIsListedWithItsTypeAndNotRunState()
        {
            // The New-TXT parameter arrives prefilled: type TXT, an empty Guid because nothing is
            // stored yet, and a default name that the test replaces below.
            var param = ModuleHost.Parameter<CFGConnectorParam>(ContainerManager, "Container.Connectors.ActionIdNewTXT", Container, string.Empty);
            Assert.Equal("TXT", param.ConnectorType);
            Assert.True(param.Guid.IsEmptyGuid);
            Assert.False(string.IsNullOrEmpty(param.Name));

            string name = ModuleHost.Unique();
            param.Name = name;
            param.File.Path = "/data/" + name + ".txt";
            param.File.Delimiter = ";";
            // Runs with an empty object ID because the connector does not exist yet; its ID is
            // read afterwards from the listing through Find.
            ModuleHost.Ok(ModuleHost.Run(ContainerManager, "Container.Connectors", "Container.Connectors.ActionIdNewTXT", Container, string.Empty, param));

            IATVisualObject listed = Find(name);
            var data = (CFGConnectorData)listed.ObjectData;
            Assert.Equal("Atlas.Connector", listed.ObjectType);
            // The listing shows display text rather than codes: type TXT appears as "Text file",
            // and a connector that has never run appears as "Not run yet".
            Assert.Equal("Text file", data.ConnectorType);
            Assert.Equal("Not run yet", data.Status);
            Assert.True(data.Active);
            // without a description the listing shows the file, the properties keep it empty
            Assert.Equal(param.File.Path, listed.Description);
            // Properties are read through the connector manager with the ID from the listing, the
            // same ID that every later action on this connector needs.
            var read = ModuleHost.Parameter<CFGConnectorParam>(Manager, "Connector.ActionIdConnectorProperty", Container, listed.ID);
            Assert.Equal(string.Empty, read.Description);
            Assert.Equal(param.File.Path, read.File.Path);
            Assert.Equal(";", read.File.Delimiter);
        }

        [Fact]
        public void ChangedConnectorPropertiesAreReadBackAndListed()
        {
            // Only the name is unique here; the path is shared by several tests, which the listing
            // allows.
            string id = NewTextConnector(ModuleHost.Unique(), "/data/users.txt");
            var param = ModuleHost.Parameter<CFGConnectorParam>(Manager, "Connector.ActionIdConnectorProperty", Container, id);

            string name = ModuleHost.Unique();
            param.Name = name;
            param.Description = "nightly import";
            param.Active = false;
            // Interval and times are strings and must come back as the same text after the round
            // trip.
            param.ActivationInterval = "240";
            param.ActivationStartTime = "7:30";
            param.ActivationEndTime = "18:00";
            // Days of the week are rows of the first table, each with a bool Selected column; only
            // row 6 is switched off, so after saving row 6 must be off while row 0 stays on.
            param.ActivationAtDaysOfWeek.Tables[0].Rows[6]["Selected"] = false;
            // Saving runs under object type Atlas.Connector with the connector's ID, unlike
            // creation, which uses the container's object type and an empty ID.
            ModuleHost.Ok(ModuleHost.Run(Manager, "Atlas.Connector", "Connector.ActionIdConnectorProperty", Container, id, param));

            var read = ModuleHost.Parameter<CFGConnectorParam>(Manager, "Connector.ActionIdConnectorProperty", Container, id);
            Assert.Equal(name, read.Name);
            Assert.Equal("nightly import", read.Description);
            Assert.False(read.Active);
            Assert.Equal("240", read.ActivationInterval);
            Assert.Equal("7:30", read.ActivationStartTime);
            Assert.Equal("18:00", read.ActivationEndTime);
            DataRowCollection days = read.ActivationAtDaysOfWeek.Tables[0].Rows;
            Assert.False((bool)days[6]["Selected"]);
            Assert.True((bool)days[0]["Selected"]);
            // The interval choice list must have exactly one selected row, and its Text must equal
            // the chosen interval; Single fails on no selected row or on several.
            Assert.Equal("240", read.ActivationIntervals.Tables[0].Rows.Cast<DataRow>().Single(r => (bool)r["Selected"])["Text"]);

            IATVisualObject listed = Find(name);
            // The renamed connector keeps its ID, so the save changed the existing connector
            // rather than adding one.
            Assert.Equal(id, listed.ID);
            // The listing's Cycle column shows the interval, 240 here.
            Assert.Equal("240", ((CFGConnectorData)listed.ObjectData).Cycle);
            Assert.False(((CFGConnectorData)listed.ObjectData).Active);
        }

        [Fact]
        public void ConnectorConfigurationOfAccountOptionsAndDestinationIsReadBack()
        {
            string id = NewTextConnector(ModuleHost.Unique(), "/data/users.txt");
            var param = ModuleHost.Parameter<CFGConnectorParam>(Manager, "Connector.ActionIdConnectorConfiguration", Container, id);
            // A random Guid string serves as the destination group, and the test checks only that
            // it comes back unchanged.
            string firstGroup = Guid.NewGuid().ToString();

            param.Destination.ConfigGroupGuid = firstGroup;
            param.Account.AllowXServerLogin = true;
            param.Account.AllowRenameUser = true;
            param.Account.LoginPasswordType = CFGConnectorParam_Account.LoginPasswordTypes.TypeIn;
            // With TypeIn the typed password is stored and read back as written.
            param.Account.LoginPassword = "Secret-1";
            param.Options.CreateLinesMode = CFGConnectorParam_Options.CreateLinesModes.AssociationByNumber;
            param.Options.MoveUsers = true;
            param.Options.DeleteLines = true;
            param.Options.OnlyChangeExistingAttributes = true;
            param.File.Delimiter = ",";
            ModuleHost.Ok(ModuleHost.Run(Manager, "Atlas.Connector", "Connector.ActionIdConnectorConfiguration", Container, id, param));

            var read = ModuleHost.Parameter<CFGConnectorParam>(Manager, "Connector.ActionIdConnectorConfiguration", Container, id);
            Assert.Equal(firstGroup, read.Destination.ConfigGroupGuid);
            Assert.True(read.Account.AllowXServerLogin);
            Assert.True(read.Account.AllowRenameUser);
            Assert.Equal(CFGConnectorParam_Account.LoginPasswordTypes.TypeIn, read.Account.LoginPasswordType);
            Assert.Equal("Secret-1", read.Account.LoginPassword);
            Assert.Equal(CFGConnectorParam_Options.CreateLinesModes.AssociationByNumber, read.Options.CreateLinesMode);
            Assert.True(read.Options.MoveUsers);
            Assert.True(read.Options.DeleteLines);
            // AssignMultipleLines was not set above and must read back false.
            Assert.False(read.Options.AssignMultipleLines);
            Assert.True(read.Options.OnlyChangeExistingAttributes);
            Assert.Equal(",", read.File.Delimiter);

            // the other branches: a random password, lines by extension, another group, options off again
            string secondGroup = Guid.NewGuid().ToString();
            // The second save edits the object just read rather than a fresh parameter, so
            // DeleteLines and the delimiter carry over without being set again.
            read.Destination.ConfigGroupGuid = secondGroup;
            read.Account.AllowRenameUser = false;
            read.Account.LoginPasswordType = CFGConnectorParam_Account.LoginPasswordTypes.RandomPassword;
            read.Options.CreateLinesMode = CFGConnectorParam_Options.CreateLinesModes.AssociationByExtension;
            read.Options.MoveUsers = false;
            read.Options.OnlyChangeExistingAttributes = false;
            ModuleHost.Ok(ModuleHost.Run(Manager, "Atlas.Connector", "Connector.ActionIdConnectorConfiguration", Container, id, read));

            var again = ModuleHost.Parameter<CFGConnectorParam>(Manager, "Connector.ActionIdConnectorConfiguration", Container, id);
            Assert.Equal(secondGroup, again.Destination.ConfigGroupGuid);
            Assert.False(again.Account.AllowRenameUser);
            Assert.Equal(CFGConnectorParam_Account.LoginPasswordTypes.RandomPassword, again.Account.LoginPasswordType);
            // After switching to RandomPassword the stored password reads back empty, although the
            // saved object still held Secret-1.
            Assert.Equal(string.Empty, again.Account.LoginPassword);
            Assert.Equal(CFGConnectorParam_Options.CreateLinesModes.AssociationByExtension, again.Options.CreateLinesMode);
            Assert.False(again.Options.MoveUsers);
            Assert.False(again.Options.OnlyChangeExistingAttributes);
            Assert.True(again.Options.DeleteLines);
        }

        [Fact]
        public void ADConnectorKeepsEitherItsSecurityGroupOrItsSearchBase()
        {
            // the stand-in reads the paths by their form only; no directory server is reached
            var param = ModuleHost.Parameter<CFGConnectorParam>(ContainerManager, "Container.Connectors.ActionIdNewAD", Container, string.Empty);
            string name = ModuleHost.Unique();
            param.Name = name;
            // The search base has a host and port ahead of the distinguished name; that host:port
            // part is expected back as the access binding.
            param.AD.ServerBase = "LDAP://dc.example.invalid:636/OU=Staff,DC=example,DC=invalid";
            param.AD.ServerFilter = "(department=Sales)";
            param.AD.Recursive = false;
            param.ADAccess.Username = "reader";
            ModuleHost.Ok(ModuleHost.Run(ContainerManager, "Container.Connectors", "Container.Connectors.ActionIdNewAD", Container, string.Empty, param));

            IATVisualObject listed = Find(name);
            // With no description given, the listing shows the search base in its place.
            Assert.Equal(param.AD.ServerBase, listed.Description);
            var read = ModuleHost.Parameter<CFGConnectorParam>(Manager, "Connector.ActionIdConnectorConfiguration", Container, listed.ID);
            Assert.Equal("AD", read.ConnectorType);
            Assert.Equal(param.AD.ServerBase, read.AD.ServerBase);
            Assert.Equal("(department=Sales)", read.AD.ServerFilter);
            Assert.False(read.AD.Recursive);
            // No security group was set, so it reads back empty.
            Assert.True(string.IsNullOrEmpty(read.AD.SecurityGroup));
            Assert.Equal("dc.example.invalid:636", read.ADAccess.Binding);
            Assert.Equal("reader", read.ADAccess.Username);
            Assert.Equal(string.Empty, read.Description);

            // a security group takes the place of the search base and its filter
            read.AD.SecurityGroup = "LDAP://CN=Phones,OU=Groups,DC=example,DC=invalid";
            // Saves the object read above with the group added; a fresh read follows, so clearing
            // the base and the filter happens in the save and not in the edited object.
            ModuleHost.Ok(ModuleHost.Run(Manager, "Atlas.Connector", "Connector.ActionIdConnectorConfiguration", Container, listed.ID, read));
            var again = ModuleHost.Parameter<CFGConnectorParam>(Manager, "Connector.ActionIdConnectorConfiguration", Container, listed.ID);
            Assert.Equal(read.AD.SecurityGroup, again.AD.SecurityGroup);
            Assert.True(string.IsNullOrEmpty(again.AD.ServerBase));
            Assert.True(string.IsNullOrEmpty(again.AD.ServerFilter));
        }

        [Fact]
        public void StartedConnectorShowsItsRunInTheListing()
        {
            string name = ModuleHost.Unique();
            string id = NewTextConnector(name, "/data/" + name + ".txt");
            // Start takes a null parameter; its outcome shows only in the listed Status, which
            // must begin with Finished and name the file path.
            ModuleHost.Ok(ModuleHost.Run(Manager, "Atlas.Connector", "Connector.ActionIdStartConnector", Container, id, null));
            string status = ((CFGConnectorData)Find(name).ObjectData).Status;
            Assert.StartsWith("Finished", status);
            Assert.Contains("/data/" + name + ".txt", status);

            // a run without a source fails, and the listing says why
            string noFile = ModuleHost.Unique();
            // An empty path yields a connector with no text file to read.
            string noFileId = NewTextConnector(noFile, string.Empty);
            // The start action itself still reports success; the failure appears only in the
            // Status, which begins with Failed.
            ModuleHost.Ok(ModuleHost.Run(Manager, "Atlas.Connector", "Connector.ActionIdStartConnector", Container, noFileId, null));
            string failed = ((CFGConnectorData)Find(noFile).ObjectData).Status;
            Assert.StartsWith("Failed", failed);
            Assert.Contains("No text file", failed);

            // a connector that does not exist cannot be started
            ModuleHost.Error(ModuleHost.Run(Manager, "Atlas.Connector", "Connector.ActionIdStartConnector", Container, Guid.NewGuid().ToString(), null));
        }

        [Fact]
        public void DeletedConnectorIsGoneFromTheListing()
        {
            string name = ModuleHost.Unique();
            string id = NewTextConnector(name, "/data/users.txt");

            // Delete takes a null parameter, and afterwards no listed object may carry the ID.
            ModuleHost.Ok(ModuleHost.Run(Manager, "Atlas.Connector", "Connector.ActionIdConnectorDelete", Container, id, null));
            Assert.DoesNotContain(Listing(), o => o.ID == id);

            // deleting it again reports the missing connector; its properties are gone too
            Assert.Contains(id, ModuleHost.Error(ModuleHost.Run(Manager, "Atlas.Connector", "Connector.ActionIdConnectorDelete", Container, id, null)));
            // Reading the properties of the deleted ID must throw; ThrowsAny accepts any exception
            // type.
            Assert.ThrowsAny<Exception>(() => ModuleHost.Parameter<CFGConnectorParam>(Manager, "Connector.ActionIdConnectorProperty", Container, id));
        }

        /// <summary>
        /// Creates a text-file connector through the container's New-TXT action with a semicolon
        /// delimiter and returns the ID the listing gives it. a_name must be unique in the listing
        /// because Find asserts a single match. An empty a_path is accepted and yields a connector
        /// without a source, which the start test uses.
        /// </summary>
        private static string NewTextConnector(string a_name, string a_path)
        {
            var param = ModuleHost.Parameter<CFGConnectorParam>(ContainerManager, "Container.Connectors.ActionIdNewTXT", Container, string.Empty);
            param.Name = a_name;
            param.File.Path = a_path;
            param.File.Delimiter = ";";
            ModuleHost.Ok(ModuleHost.Run(ContainerManager, "Container.Connectors", "Container.Connectors.ActionIdNewTXT", Container, string.Empty, param));
            return Find(a_name).ID;
        }

        /// <summary>
        /// Fetches the listing anew on each call, so counts taken before and after an action show
        /// its effect.
        /// </summary>
        private static List<IATVisualObject> Listing() => ModuleHost.Listing(Container, "Container.Connectors");

        private static IATVisualObject Find(string a_name)
        {
            // Assert.Single both checks and returns the match: it fails on zero or several objects
            // with the name, which is why callers use unique names.
            return Assert.Single(Listing(), o => o.Name == a_name);
        }
    }
}
