/*
 * Tests the teams groups container and its groups through the module host. Each test looks up an
 * action manager by name, fetches an action's parameter object, edits it and runs the action. It
 * then checks the outcome through the container's listing or through the group's properties
 * action. The private helpers bundle these calls: Create runs a new-group action of the container
 * manager, Properties and Remove address one group through the group manager, and List and Listed
 * read the container listing, narrowed by the full-text filter when a text is given. Group names
 * come from ModuleHost.Unique, so groups other tests leave in the shared listing never match a
 * test's own lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.ContactList.Team;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config.Teams;
using Xunit;

namespace ConfigModule.Tests
{
    public class TeamsTests
    {
        /// <summary>
        /// Manager of the container node; it answers the action infos and runs the new-group
        /// actions.
        /// </summary>
        private const string ContainerManager = "ActionManager.TeamsGroup.Container";
        /// <summary>
        /// Manager of a single group, addressed by the group's id, for its properties and its
        /// removal.
        /// </summary>
        private const string GroupManager = "ActionManager.TeamsGroup";
        /// <summary>
        /// Object id of the groups container: the parent of the listing and the container argument
        /// of the runs in this class that go through the teams managers.
        /// </summary>
        private const string Container = "00000000-0000-0000-0002-000000000305";
        private const string ContainerType = "Teams.Group.Container.ObjectType";
        /// <summary>
        /// Action ids of the two kinds of group the container creates; Create runs either one with
        /// an empty object id, since the group does not exist yet.
        /// </summary>
        private const string NewWorkgroup = "Teams.Group.Container.ActionIdNewWorkgroup";
        private const string NewMonitoringGroup = "Teams.Group.Container.ActionIdNewMonitoringGroup";

        [Fact]
        public void NewGroupMenuOffersBothKindsOfGroupAndCreatesNothingItself()
        {
            // Keyed by action id; ToDictionary throws if two infos share an id, so the lookups
            // below also rely on the ids being distinct.
            var infos = ModuleHost.Manager(ContainerManager).GetActionInfos(Container, ContainerType, null).ToDictionary(i => i.ActionID);
            ATVisualActionInfo menu = infos["Teams.Group.Container.ActionIdNewGroup"];
            // The menu and both creating actions share one Group value, and the menu itself is
            // flagged NoExecute; the steps below check that running it anyway adds no group.
            Assert.Equal(true, menu.GetProperty("NoExecute"));
            Assert.Equal("GroupTeamsGroup", menu.GetProperty("Group"));
            Assert.Equal("GroupTeamsGroup", infos[NewWorkgroup].GetProperty("Group"));
            Assert.Equal("GroupTeamsGroup", infos[NewMonitoringGroup].GetProperty("Group"));

            int before = List().Count;
            // The menu action offers no parameter object, and running it with a null parameter
            // still succeeds while the listing's count stays the same.
            Assert.Null(ModuleHost.Parameter<IATVisualParamObject>(ContainerManager, "Teams.Group.Container.ActionIdNewGroup", Container, string.Empty));
            ModuleHost.Ok(ModuleHost.Run(ContainerManager, ContainerType, "Teams.Group.Container.ActionIdNewGroup", Container, string.Empty, null));
            Assert.Equal(before, List().Count);
        }

        [Fact]
        public void NewWorkgroupIsListedAndReadBackByItsProperties()
        {
            // A unique name keeps Listed, which demands exactly one match, independent of groups
            // made by other tests.
            string name = ModuleHost.Unique();
            CFGTeamsGroup created = Create(NewWorkgroup, name);

            CFGTeamsGroup read = Properties(created.ObjectGuid.ToString());
            Assert.Equal(name, read.Name);
            // Create sets the description to "about " plus the name, so it reads back that way.
            Assert.Equal("about " + name, read.Description);
            Assert.Equal(CLTeamType.Workgroup, read.TeamType);
            // Create changes only name and description, so these roles are the ones a new
            // workgroup starts with.
            Assert.Equal("Colleague", read.RoleFirst);
            Assert.Equal("TeamMember", read.RoleSecond);
            Assert.Contains(read.RoleFirstValues, i => i.Key == "Assistant");
            // The listing reports the group under a workgroup object type, not under the
            // container's type.
            Assert.Equal("Teams.Group.Workgroup.ObjectType", Listed(name).ObjectType);
        }

        [Fact]
        public void NewMonitoringGroupIsListedAndReadBackWithItsSupervisorRole()
        {
            string name = ModuleHost.Unique();
            CFGTeamsGroup created = Create(NewMonitoringGroup, name);

            CFGTeamsGroup read = Properties(created.ObjectGuid.ToString());
            Assert.Equal(name, read.Name);
            Assert.Equal(CLTeamType.MonitoringGroup, read.TeamType);
            // A monitoring group's first role starts as Supervisor, where a workgroup's starts as
            // Colleague.
            Assert.Equal("Supervisor", read.RoleFirst);
            Assert.Contains(read.RoleFirstValues, i => i.Key == "Supervisor");
            Assert.Equal("Teams.Group.MonitoringGroup.ObjectType", Listed(name).ObjectType);
        }

        [Fact]
        public void RemovedGroupIsGoneFromTheListingAndCannotBeRemovedTwice()
        {
            string name = ModuleHost.Unique();
            string id = Create(NewWorkgroup, name).ObjectGuid.ToString();
            Assert.NotNull(Listed(name));

            // The first removal succeeds; the second fails with an error text that names the
            // removed id, compared without regard to case.
            ModuleHost.Ok(Remove(id));
            Assert.DoesNotContain(List(), r => r.ID == id);
            Assert.Contains(id, ModuleHost.Error(Remove(id)), StringComparison.OrdinalIgnoreCase);
        }

        [Fact]
        public void ChangedPropertiesAndMembersAreReadBack()
        {
            string name = ModuleHost.Unique();
            string id = Create(NewWorkgroup, name).ObjectGuid.ToString();
            string branchName = ModuleHost.Unique();
            // NewBranch returns the new branch's id; the branch becomes the group's only member
            // and the member read back is keyed by that id.
            string branch = ModuleHost.NewBranch(branchName);

            // The read-back properties object is sent back as the parameter of the same properties
            // action, so every field not changed here is saved as it was.
            CFGTeamsGroup param = Properties(id);
            param.Name = name + "_renamed";
            param.ViewOption = false;
            param.RoleFirst = "Assistant";
            param.InViewGroup = new List<ATVisualListItem> { new ATVisualListItem(branch, branchName, false) };
            ModuleHost.Ok(ModuleHost.Run(GroupManager, "Teams.Group.Workgroup.ObjectType", "Teams.Group.ActionIdProperties", Container, id, param));

            CFGTeamsGroup read = Properties(id);
            Assert.Equal(name + "_renamed", read.Name);
            Assert.False(read.ViewOption);
            Assert.Equal("Assistant", read.RoleFirst);
            // The member is sent with only id and name, yet it comes back with its ObjectType and
            // ConfigGroup properties filled in from the branch.
            ATVisualListItem member = Assert.Single(read.InViewGroup);
            Assert.Equal(branch, member.Key);
            Assert.Equal("Branch.ObjectType", member.Properties["ObjectType"]);
            Assert.Equal(branchName, member.Properties["ConfigGroup"]);
            // ObserverGroup was never set on this workgroup and reads back empty.
            Assert.Empty(read.ObserverGroup);
            Assert.NotNull(Listed(name + "_renamed"));
            // Filtering by the old name can still match the renamed group, since "x_renamed"
            // contains "x", so only an entry named exactly like the old name must be gone.
            Assert.Null(List(name).FirstOrDefault(r => r.Name == name));
        }

        [Fact]
        public void GroupNamingADeletedBranchCarriesAWarning()
        {
            // The branch exists when the group is created, so the group starts without a warning.
            string branch = ModuleHost.NewBranch(ModuleHost.Unique());
            string name = ModuleHost.Unique();
            CFGTeamsGroup param = ModuleHost.Parameter<CFGTeamsGroup>(ContainerManager, NewMonitoringGroup, Container, string.Empty);
            param.Name = name;
            // The branch goes into ObserverGroup by its id alone, with an empty name.
            param.ObserverGroup = new List<ATVisualListItem> { new ATVisualListItem(branch, string.Empty, false) };
            ModuleHost.Ok(ModuleHost.Run(ContainerManager, ContainerType, NewMonitoringGroup, Container, string.Empty, param));
            Assert.Null(((CFGTeamsGroup)Listed(name).ObjectData).CurrentWarning);

            // The branch is deleted through the org root's container, leaving the group naming a
            // branch that no longer exists.
            ModuleHost.Ok(ModuleHost.Run(ModuleHost.Container, "Branch.ObjectType", "Branch.ActionDelete", ModuleHost.OrgRoot, branch, new ATVisualParamBoolean(false)));

            // The group's object data in the listing now carries a warning that contains the
            // group's name, and the container's warnings action answers true.
            string warning = ((CFGTeamsGroup)Listed(name).ObjectData).CurrentWarning;
            Assert.Contains(name, warning);
            var warnings = ModuleHost.Parameter<ATVisualParamBoolean>(ContainerManager, "Teams.Group.Container.ActionIdWarnings", Container, string.Empty);
            Assert.True(warnings.Value);
        }

        [Fact]
        public void FulltextFilterListsOnlyTheGroupsItMatches()
        {
            // Only the first group's name contains the tag; the second group's name is a separate
            // unique value.
            string tag = ModuleHost.Unique();
            Create(NewWorkgroup, tag + "_a");
            string other = Create(NewMonitoringGroup, ModuleHost.Unique()).ObjectGuid.ToString();

            // Exactly one name is expected, so the full-text filter must leave out the other
            // group, which the unfiltered listing still holds.
            Assert.Equal(new[] { tag + "_a" }, List(tag).Select(r => r.Name));
            Assert.Contains(List(), r => r.ID == other);
        }

        private static CFGTeamsGroup Create(string a_actionId, string a_name)
        {
            // Fetches the container's parameter object for the given new-group action, then sets
            // the name and a description derived from it.
            CFGTeamsGroup param = ModuleHost.Parameter<CFGTeamsGroup>(ContainerManager, a_actionId, Container, string.Empty);
            param.Name = a_name;
            param.Description = "about " + a_name;
            // ModuleHost.Ok checks the result and hands it on; its Param is the created group,
            // including its ObjectGuid.
            return (CFGTeamsGroup)ModuleHost.Ok(ModuleHost.Run(ContainerManager, ContainerType, a_actionId, Container, string.Empty, param)).Param;
        }

        /// <summary>
        /// Reads a group through the group manager's properties action, addressed by the group's
        /// id.
        /// </summary>
        private static CFGTeamsGroup Properties(string a_id) => ModuleHost.Parameter<CFGTeamsGroup>(GroupManager, "Teams.Group.ActionIdProperties", Container, a_id);

        /// <summary>
        /// Runs the removal with the workgroup object type for either kind of group, and returns
        /// the result unchecked so callers can assert success or error.
        /// </summary>
        private static IATVisualActionResult Remove(string a_id) => ModuleHost.Run(GroupManager, "Teams.Group.Workgroup.ObjectType", "Teams.Group.ActionIdRemove", Container, a_id, null);

        /// <summary>
        /// The listing filtered by the name, reduced to the entry with exactly that name;
        /// Assert.Single fails on zero matches or on several.
        /// </summary>
        private static IATVisualObject Listed(string a_name) => Assert.Single(List(a_name), r => r.Name == a_name);

        /// <summary>The listing of the groups container, filtered by the full text when one is given.</summary>
        private static List<IATVisualObject> List(string a_fulltext = null)
        {
            // A null text lists the whole container unfiltered; otherwise a filter of the
            // container type is built with its full-text element set to the text.
            return ModuleHost.Listing(Container, ContainerType, a_fulltext == null ? null : ModuleHost.Filter(ContainerType, "Filter.Teams.Groups.Fulltext", a_fulltext));
        }
    }
}
