/*
 * These xUnit tests check which nodes the configuration tree holds for different viewers and
 * installations. Each test creates its administrators, users or branches through ModuleHost with
 * unique names, then builds the tree with ModuleHost.Tree inside ModuleHost.SignedIn, and asserts
 * on node IDs and object types. The installation-level tests go through TypesInServer, which runs
 * Tree under one changed server setting via ModuleHost.InServer. Inside that run, the object types
 * are stored in the current AppDomain's "Result" slot, and the cast on InServer's return value
 * requires it to hand that array back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using CALBEREL.Atlas.Visualization.Config.Administrator;
using Xunit;

namespace ConfigModule.Tests
{
    /// <summary>
    /// The configuration tree (ResourceExplorer.CreateTree) as other administrators, other clients and other
    /// installations see it; the super administrator's tree is in StartTests.
    /// </summary>
    public class TreeTests
    {
        /// <summary>
        /// Two sub-administrators are built with different role sets to show the tree follows both
        /// the selected branches and the granted roles.
        /// </summary>
        [Fact]
        public void SubAdministratorsTreeHoldsOnlyTheBranchesItsRightsNameAndTheNodesOfItsRoles()
        {
            // Only own is ever selected in an administrator's branch list, so other is a branch
            // the connectors administrator has no right to.
            string own = ModuleHost.NewBranch(ModuleHost.Unique()), other = ModuleHost.NewBranch(ModuleHost.Unique());
            // The setup callback turns on the connector role and selects exactly one entry of
            // ListBranches; Single fails the setup if the branch key is missing or duplicated.
            string connectors = AdministratorTests.NewAdmin(ModuleHost.Unique(), a =>
            {
                a.RoleConfigConnector = true;
                a.ListBranches.Single(b => b.Key == own).Selected = true;
            });
            // This administrator gets voicemail and workgroup roles but no branch selection, so
            // the asserts below expect organisation, connector and administrator containers to be
            // absent.
            string messaging = AdministratorTests.NewAdmin(ModuleHost.Unique(), a => { a.RoleConfigVoicemail = true; a.RoleConfigWorkgroups = true; });

            // Branch nodes are matched by both ID and object type, so another node type sharing
            // that ID would not satisfy the check.
            ModuleHost.SignedIn(connectors, () =>
            {
                List<IATVisualObject> tree = ModuleHost.Tree().ToList();
                Assert.Contains(tree, n => n.ID == own && n.ObjectType == "Branch.ObjectType");
                Assert.DoesNotContain(tree, n => n.ID == other);
                Assert.Contains(tree, n => n.ObjectType == "Container.Connectors");
                Assert.DoesNotContain(tree, n => n.ObjectType == "Teams.Group.Container.ObjectType" || n.ObjectType == "AtlasServer.EMailGateway.ObjectType");
            });

            // Only the object types are compared here, because this administrator is expected to
            // see role nodes rather than specific branch IDs.
            ModuleHost.SignedIn(messaging, () =>
            {
                List<string> types = ModuleHost.Tree().Select(n => n.ObjectType).ToList();
                Assert.Contains("AtlasServer.EMailGateway.ObjectType", types);
                Assert.Contains("Teams.Group.Container.ObjectType", types);
                Assert.DoesNotContain("ContainerOrganizationRoot.ObjectType", types);
                Assert.DoesNotContain("Container.Connectors", types);
                Assert.DoesNotContain("Administrator.Container", types);
            });
        }

        /// <summary>
        /// A plain user, not an administrator, signs in; building the tree must throw, and the
        /// refusal must leave a log entry naming that user.
        /// </summary>
        [Fact]
        public void ClientThatIsNoAdministratorIsRefusedAndTheRefusalLogged()
        {
            string branch = ModuleHost.Unique();
            ModuleHost.NewBranch(branch);
            string user = ModuleHost.NewUser(ModuleHost.FromPath(branch), ModuleHost.Unique());

            // ToList forces the enumeration, so the exception is thrown inside Assert.Throws
            // whether Tree checks access eagerly or lazily.
            ModuleHost.SignedIn(user, () => Assert.Throws<UnauthorizedAccessException>(() => ModuleHost.Tree().ToList()));

            // The administrator log listing is searched for an entry whose ChangedObject text
            // contains the refused user's ID; each entry's ObjectData is cast to
            // CFGAdministratorLog.
            Assert.Contains(ModuleHost.Listing("00000000-0000-0000-0001-0000000002A0", "Administrator.Log.Container"), e => ((CFGAdministratorLog)e.ObjectData).ChangedObject.Contains(user));
        }

        /// <summary>
        /// Setting the ATProduct key to "Atlas_CmC" selects the reduced tree: administrator,
        /// license and fixnet PBX containers stay, while organisation, template and federation
        /// nodes go.
        /// </summary>
        [Fact]
        public void EssentialsTreeIsChosenByTheInstallationsProduct()
        {
            var types = TypesInServer("ATProduct", "Atlas_CmC");

            Assert.Contains("Administrator.Container", types);
            Assert.Contains("Licenses.Container.LicensePackage", types);
            Assert.Contains("PBX.Container.Fixnet", types);
            Assert.DoesNotContain("ContainerOrganizationRoot.ObjectType", types);
            Assert.DoesNotContain("Template.Container", types);
            Assert.DoesNotContain("Federation.ObjectType", types);
        }

        /// <summary>
        /// Each setting is switched off on its own, and the other feature's node is asserted
        /// present, so one switch cannot hide both.
        /// </summary>
        [Fact]
        public void FederationAndGraphNodesShowOnlyWhileTheirSettingsAreOn()
        {
            var withoutFederation = TypesInServer("ATConfigFile.IsFederationActivated", "false");
            Assert.DoesNotContain("Federation.ObjectType", withoutFederation);
            Assert.Contains("Graph.App.Container.ObjectType", withoutFederation);

            var withoutGraph = TypesInServer("ATConfigFile.GraphConfigurationEnabled", "false");
            Assert.DoesNotContain("Graph.App.Container.ObjectType", withoutGraph);
            Assert.DoesNotContain("Graph.Settings.Container.ObjectType", withoutGraph);
            Assert.Contains("Federation.ObjectType", withoutGraph);
        }

        /// <summary>The object types of the tree of a server with the setting changed.</summary>
        private static string[] TypesInServer(string a_key, string a_value) =>
            (string[])ModuleHost.InServer(a_key, a_value, () => AppDomain.CurrentDomain.SetData("Result", ModuleHost.Tree().Select(n => n.ObjectType).ToArray()));
    }
}
