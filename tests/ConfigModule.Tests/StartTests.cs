/*
 * Checks that the configuration module has started and wired up its parts: each action manager and
 * the resource explorer can be fetched by name, and the super administrator's tree offers each
 * container type. The two InServer tests pass a loader key and a value with a callback that stores
 * its answer in the AppDomain slot Result, and compare InServer's return with the expected answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using Xunit;

namespace ConfigModule.Tests
{
    public class StartTests
    {
        [Fact]
        public void ModuleStartsAndHandsOutEachManagerByItsName()
        {
            Assert.Equal(ATModuleState.RUNNING, ModuleHost.Module.State);
            foreach (string name in new[]
            {
                "ActionManager.Administrator", "ActionManager.AdministratorLog", "ActionManager.Administrator.Container", "ActionManager.AtlasServer",
                "ActionManager.ConfigGroup", "ActionManager.Connector", "ActionManager.ConnectorContainer", "ActionManager.Container",
                "ActionManager.ExtendedSearch", "ActionManager.Generic", "ActionManager.GraphApp", "ActionManager.GraphApp.Container",
                "ActionManager.GraphSettings.Container", "ActionManager.License", "ActionManager.Log", "ActionManager.LogModule",
                "ActionManager.PasswordComplexity", "ActionManager.StatsData", "ActionManager.StatsData.Container", "ActionManager.StatsGeneralSettings.Container",
                "ActionManager.StatsGroup", "ActionManager.StatsGroup.Container", "ActionManager.StatsLicense", "ActionManager.TeamsGroup",
                "ActionManager.TeamsGroup.Container", "ActionManager.Template", "ActionManager.User", "ActionManager.RecourceEnumeration",
                "ActionManager.Federation", "ActionManager.TelConfig.ActionManagerVirtualLine",
            })
            {
                // Each name must give an object implementing IATVisualActionManager; the name is
                // shown in the failure when one does not.
                Assert.True(ModuleHost.Module.GetObject(name) is IATVisualActionManager, name);
            }

            Assert.IsAssignableFrom<ICFGResourceExplorer>(ModuleHost.Module.GetObject("CFGDefines.ResourceExplorer"));
        }

        [Fact]
        public void StartAfterAnOlderSetupMarksTheConfigurationAssistantAsStarted()
        {
            // With this older setup id in place, the configuration assistant counts as already
            // started; the callback reports that flag.
            Assert.Equal(true, ModuleHost.InServer("ATLoaderServices.SetupIdOld.ConfigModule", "3",
                () => AppDomain.CurrentDomain.SetData("Result", ModuleHost.Explorer.IsConfigurationAssistentAlreadyStarted())));
        }

        [Fact]
        public void ConnectorContainerOffersOnlyTheWaitWhileTheConnectorModuleHasNotStarted()
        {
            // While the connector module is only LOADED, the connector container offers just the
            // wait action and the new-group action, compared in sorted order.
            Assert.Equal(new[] { "Connector.ActionIdWaitForModuleStart", "Container.Connectors.ActionIdNewGroup" }, ModuleHost.InServer("ATLoaderServices.ModuleState.DirectoryConnector", "LOADED",
                () => AppDomain.CurrentDomain.SetData("Result", ModuleHost.Manager("ActionManager.ConnectorContainer").GetActionInfos("00000000-0000-0000-0000-000000000260", "Container.Connectors", null).Select(i => i.ActionID).OrderBy(i => i).ToArray())));
        }

        [Fact]
        public void SuperAdministratorsTreeHoldsTheContainersOfEachPart()
        {
            // Collects the object type of each tree node; each container type below must be among
            // them, in any order.
            List<string> types = ModuleHost.Tree().Select(n => n.ObjectType).ToList();

            foreach (string type in new[]
            {
                "ContainerOrganizationRoot.ObjectType", "Template.Container", "ExtendedSearch.ObjectType", "Administrator.Container", "Administrator.Log.Container",
                "AtlasServer.Settings.ObjectType", "AtlasServer.EMailGateway.ObjectType", "PasswordComplexity.ObjectType", "Federation.ObjectType",
                "Licenses.Container.LicensePackage", "Container.Connectors", "Stats.Group.Container.ObjectType", "Stats.Data.Container.ObjectType",
                "Teams.Group.Container.ObjectType", "Graph.App.Container.ObjectType", "Graph.Settings.Container.ObjectType", "ContainerLog.ObjectType", "Log.Module",
            })
            {
                Assert.Contains(type, types);
            }
        }
    }
}
