/*
 * Checks the log settings of the server modules through two action managers: one changes a single
 * category, the other changes every category of a module. Each test reads a CFGLogParam, changes
 * its level, handler or event source, and runs the action. It then checks the stored value by
 * reading the parameter again, and the displayed value through the module's listing. The helpers
 * find modules and categories by display name, so those names must be unique within their
 * container. Because server state lasts for the whole process, each test switches a level between
 * two values so that the run always changes something.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config.Log;
using Xunit;

namespace ConfigModule.Tests
{
    public class LogTests
    {
        /// <summary>
        /// Tree node that holds the modules. It is also the container that the refresh action runs
        /// against.
        /// </summary>
        private const string ServerModulesNode = "00000000-0000-0000-0001-000000000252";
        /// <summary>
        /// Container of the module listing: List(AllModules) gives every module. It is also the
        /// container argument of every module-wide action and of reading its parameter.
        /// </summary>
        private const string AllModules = "1564276897";
        /// <summary>
        /// Manager for reading and changing one category. Its parameter is read with an empty
        /// container.
        /// </summary>
        private const string Manager = "ActionManager.Log";
        /// <summary>
        /// Manager for changes that apply to all categories of one module, and for the refresh.
        /// </summary>
        private const string ModuleManager = "ActionManager.LogModule";
        /// <summary>
        /// Integer levels, compared with CFGLogParam.LogLevel. Tests pick one of two of them
        /// depending on the current value.
        /// </summary>
        private const int Error = 1, Warning = 2, Information = 4, Debug = 8;

        [Fact]
        public void LogTreeHoldsTheServerModulesAndEachModuleListsItsCategoriesWithLevelAndHandler()
        {
            // Single fails if the node is missing or appears twice. The cast fails if the node is
            // not a container.
            var node = (ATVisualResourceContainer)ModuleHost.Tree().Single(n => n.ID == ServerModulesNode);
            var treeModules = node.GetResources().ToList();
            Assert.All(treeModules, m => Assert.Equal("Log.Module", m.ObjectType));
            // Subset only requires these three names to be among the modules; others may also be
            // present.
            Assert.Subset(new HashSet<string>(treeModules.Select(m => m.Name)), new HashSet<string> { "Atlas Server", "Configuration", "Directory Connector" });
            // Both id lists are sorted, so the tree and the listing must hold the same set of
            // modules but not in the same order.
            Assert.Equal(treeModules.Select(m => m.ID).OrderBy(i => i), List(AllModules).Select(m => m.ID).OrderBy(i => i));

            List<IATVisualObject> categories = List(Module("Directory Connector"));
            Assert.Equal(new[] { "Module", "Service" }, categories.Select(c => c.Name).OrderBy(n => n));
            // The level table is taken from the first category's parameter and then used as the
            // set of allowed display texts for every category.
            var levels = ModuleHost.Parameter<CFGLogParam>(Manager, "Log.ActionChangeLogData", string.Empty, categories[0].ID).LogLevels;
            foreach (IATVisualObject category in categories)
            {
                Assert.Equal("Log.Category", category.ObjectType);
                var data = (CFGLogData)category.ObjectData;
                // The listing's CFGLogData shows the level as text, a value of LogLevels, unlike
                // the integer held in CFGLogParam.
                Assert.Contains(data.LogLevel, levels.Values.Cast<string>());
                Assert.Equal("Windows event log", data.LogDestination);
            }
        }

        [Fact]
        public void ChangedCategoryLogLevelIsReadBackAndListedWithoutTouchingItsSibling()
        {
            string module = Module("Directory Connector");
            string service = Category(module, "Service");
            string sibling = Category(module, "Module");
            // Captured before the change so the last assertion can show the sibling category was
            // left alone.
            int siblingLevel = Read(sibling).LogLevel;

            var param = Read(service);
            // If the current level is 8 (Debug), the new level is 1 (Error); otherwise it is 8.
            // The write therefore always changes the stored value.
            int level = param.LogLevel == Debug ? Error : Debug;
            param.LogLevel = level;
            ModuleHost.Ok(ModuleHost.Run(Manager, "Log.Category", "Log.ActionChangeLogData", module, service, param));

            var read = Read(service);
            Assert.Equal(level, read.LogLevel);
            Assert.Equal("Service", read.Category);
            Assert.Equal("Directory Connector", read.Module);
            // LogLevels maps the integer level to the text the listing shows. For example, level 8
            // is compared through LogLevels[8].
            Assert.Equal(read.LogLevels[level], Listed(module, "Service").LogLevel);
            Assert.Equal(siblingLevel, Read(sibling).LogLevel);
        }

        [Fact]
        public void ModuleLogChangeSetsEveryCategoryOfTheModuleAndNoOther()
        {
            string module = Module("Directory Connector");
            string other = Module("Atlas Server");
            // Snapshot of every category of the other module, keyed by category id, taken before
            // the module-wide change.
            Dictionary<string, int> otherLevels = List(other).ToDictionary(c => c.ID, c => Read(c.ID).LogLevel);

            var param = ModuleHost.Parameter<CFGLogParam>(ModuleManager, "Log.ActionChangeLogDataModule", AllModules, module);
            Assert.Equal("Directory Connector", param.Module);
            int level = param.LogLevel == Warning ? Information : Warning;
            param.LogLevel = level;
            // A marker event source, so the loop below can tell that the module-level write
            // reached each category's parameters.
            SetEventSource(param, "ModuleLogTest");
            ModuleHost.Ok(ModuleHost.Run(ModuleManager, "Log.Module", "Log.ActionChangeLogDataModule", AllModules, module, param));

            foreach (IATVisualObject category in List(module))
            {
                var read = Read(category.ID);
                Assert.Equal(level, read.LogLevel);
                Assert.Equal("ModuleLogTest", read.LogParameterCollection()["EventSource"]);
                Assert.Equal(read.LogLevels[level], ((CFGLogData)category.ObjectData).LogLevel);
            }

            // Every category of the other module still has its snapshot level.
            Assert.All(otherLevels, e => Assert.Equal(e.Value, Read(e.Key).LogLevel));
            // Reading the module parameter again reports the new level as well.
            Assert.Equal(level, ModuleHost.Parameter<CFGLogParam>(ModuleManager, "Log.ActionChangeLogDataModule", AllModules, module).LogLevel);

            // the factory settings give each category its module's own event source back
            param = ModuleHost.Parameter<CFGLogParam>(ModuleManager, "Log.ActionChangeLogDataModule", AllModules, module);
            SetEventSource(param, "(factory settings)");
            ModuleHost.Ok(ModuleHost.Run(ModuleManager, "Log.Module", "Log.ActionChangeLogDataModule", AllModules, module, param));
            Assert.All(List(module), c => Assert.Equal("XPhone Connect Server / DirectoryConnector", Read(c.ID).LogParameterCollection()["EventSource"]));
        }

        [Fact]
        public void RefreshBringsAStoredLogLevelIntoTheListing()
        {
            string module = Module("Configuration");
            string category = Category(module, "Module");
            var param = Read(category);
            int before = param.LogLevel;
            // For example, Debug becomes Warning, and any other level becomes Debug.
            int level = before == Debug ? Warning : Debug;

            // stored without reloading: the level in force stays until the refresh
            param.LogLevel = level;
            param.RefreshResources = false;
            ModuleHost.Ok(ModuleHost.Run(Manager, "Log.Category", "Log.ActionChangeLogData", module, category, param));
            // The category manager still reports the old level, because RefreshResources was
            // false.
            Assert.Equal(before, Read(category).LogLevel);

            // The refresh takes no parameter. After it, both the read and the listing show the
            // stored level.
            ModuleHost.Ok(ModuleHost.Run(ModuleManager, "Log.Modules", "Log.ActionIdRefresh", ServerModulesNode, AllModules, null));
            Assert.Equal(level, Read(category).LogLevel);
            Assert.Equal(param.LogLevels[level], Listed(module, "Module").LogLevel);
        }

        [Fact]
        public void WrongLogSettingsAreRefusedAndLeaveTheLevelAsItWas()
        {
            string module = Module("Directory Connector");
            string category = Category(module, "Module");
            int before = Read(category).LogLevel;

            var param = Read(category);
            // Levels 11 and -1 are both expected to be refused. Only the first checks that the
            // error text is non-empty.
            param.LogLevel = 11;
            Assert.False(string.IsNullOrEmpty(ModuleHost.Error(ModuleHost.Run(Manager, "Log.Category", "Log.ActionChangeLogData", module, category, param))));
            param.LogLevel = -1;
            ModuleHost.Error(ModuleHost.Run(Manager, "Log.Category", "Log.ActionChangeLogData", module, category, param));

            param = Read(category);
            // The error for an unknown handler class is expected to name that class.
            param.HandlerClass = "NoSuchLogHandler";
            Assert.Contains("NoSuchLogHandler", ModuleHost.Error(ModuleHost.Run(Manager, "Log.Category", "Log.ActionChangeLogData", module, category, param)));

            param = Read(category);
            // An empty event source is refused, with an error that names the parameter.
            SetEventSource(param, string.Empty);
            Assert.Contains("EventSource", ModuleHost.Error(ModuleHost.Run(Manager, "Log.Category", "Log.ActionChangeLogData", module, category, param)));

            // a category that does not exist
            param = Read(category);
            ModuleHost.Error(ModuleHost.Run(Manager, "Log.Category", "Log.ActionChangeLogData", module, "12345", param));

            // a module change stops at the first refused category
            var moduleParam = ModuleHost.Parameter<CFGLogParam>(ModuleManager, "Log.ActionChangeLogDataModule", AllModules, module);
            moduleParam.LogLevel = 11;
            ModuleHost.Error(ModuleHost.Run(ModuleManager, "Log.Module", "Log.ActionChangeLogDataModule", AllModules, module, moduleParam));

            // None of the refused writes above, including the module-wide one, changed the level
            // read at the start.
            Assert.Equal(before, Read(category).LogLevel);
        }

        /// <summary>
        /// Current settings of one category from the category manager, with an empty container
        /// argument, unlike the module actions, which pass AllModules.
        /// </summary>
        private static CFGLogParam Read(string a_category)
        {
            return ModuleHost.Parameter<CFGLogParam>(Manager, "Log.ActionChangeLogData", string.Empty, a_category);
        }

        private static void SetEventSource(CFGLogParam a_param, string a_value)
        {
            // LogParameter is a DataSet whose first table holds Name/Value rows. Single fails
            // unless exactly one row is named EventSource. The new value only takes effect when
            // the parameter is run.
            DataRow row = a_param.LogParameter.Tables[0].Rows.Cast<DataRow>().Single(r => (string)r["Name"] == "EventSource");
            row["Value"] = a_value;
        }

        /// <summary>
        /// Children of any container under the log module type. This gives the modules of
        /// AllModules or the categories of one module.
        /// </summary>
        private static List<IATVisualObject> List(string a_id) => ModuleHost.Listing(a_id, "Log.Module");

        private static string Module(string a_name)
        {
            // Fails unless exactly one module has this display name, then returns its id.
            return Assert.Single(List(AllModules), m => m.Name == a_name).ID;
        }

        private static string Category(string a_module, string a_name)
        {
            return Assert.Single(List(a_module), c => c.Name == a_name).ID;
        }

        private static CFGLogData Listed(string a_module, string a_name)
        {
            // The displayed data of the named category, used to compare the level text the listing
            // shows.
            return (CFGLogData)Assert.Single(List(a_module), c => c.Name == a_name).ObjectData;
        }
    }
}
