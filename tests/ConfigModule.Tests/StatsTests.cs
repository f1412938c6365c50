/*
 * Drives the statistics actions through ModuleHost and checks them by reading back parameters and
 * the container listings. Groups are created by the container manager with an empty id, then read,
 * changed, removed or checked by the group manager under the group container id. Personal data is
 * deleted one at a time or as a multi-selection under the data container id. Users made by
 * CreateUser show up in the personal-data listing, which the data tests rely on. The general
 * settings and the licence check each use their own manager.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.TeamDesk;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config.Stats;
using Xunit;

namespace ConfigModule.Tests
{
    /// <summary>
    /// The statistics: groups, personal data, general settings and the licence check, with the listings
    /// of the groups (0002-210) and of the personal data (0003-215).
    /// </summary>
    public class StatsTests
    {
        /// <summary>
        /// The group container id, passed as parent with every group action and listing.
        /// </summary>
        private const string GroupsId = "00000000-0000-0000-0002-000000000210";
        private const string GroupsType = "Stats.Group.Container.ObjectType";
        /// <summary>
        /// The personal-data container id, used the same way for the data actions.
        /// </summary>
        private const string DataId = "00000000-0000-0000-0003-000000000215";
        private const string DataType = "Stats.Data.Container.ObjectType";
        private const string GroupManager = "ActionManager.StatsGroup";

        [Fact]
        public void NewStatsGroupIsListedAndReadBackWithItsMembers()
        {
            // The account name comes back through the out parameter for the name check further
            // down.
            string userId = CreateUser(out string account);
            // The new-group action with an empty id hands out an empty group parameter to fill in.
            CFGStatsGroup group = GroupParam("Stats.Group.Container.ActionIdNew", string.Empty);
            group.Name = ModuleHost.Unique();
            group.Description = "new group";
            // Adds the user as a row of the Employees member table inside the parameter, so it is
            // saved with the group.
            AddMember(group, "Employees", userId);

            // The created group's id comes back in the result parameter.
            string id = ((CFGStatsGroup)ModuleHost.Ok(ModuleHost.Run("ActionManager.StatsGroup.Container", GroupsType, "Stats.Group.Container.ActionIdNew", GroupsId, string.Empty, group)).Param).Id;

            Assert.Equal(group.Name, ModuleHost.Listing(GroupsId, GroupsType).Single(r => r.ID == id).Name);
            CFGStatsGroup read = GroupParam("Stats.Group.ActionIdProperties", id);
            Assert.Equal(new[] { group.Name, "new group" }, new[] { read.Name, read.Description });
            Assert.Equal(new[] { userId }, Members(read, "Employees").Select(r => (string)r["ObjectID"]));
            // The member's display column holds the account name in brackets.
            Assert.Contains("(" + account + ")", (string)Members(read, "Employees")[0][CALBEREL.Atlas.Config.Base.ResX.Ids_StatsGroupColumnName]);
            // The team leaders list stays empty when only employees were added.
            Assert.Empty(Members(read, "TeamLeaders"));
        }

        [Fact]
        public void ChangedStatsGroupIsReadBackAndListedUnderItsNewName()
        {
            string id = CreateGroup(ModuleHost.Unique());
            string teamLeaderId = CreateUser(out _);
            CFGStatsGroup group = GroupParam("Stats.Group.ActionIdProperties", id);
            group.Name = ModuleHost.Unique();
            group.Description = "changed";
            AddMember(group, "TeamLeaders", teamLeaderId);

            // Properties run on the group manager, with the container id as parent and the group
            // id as object, saves the changes.
            ModuleHost.Ok(ModuleHost.Run(GroupManager, "Stats.Group.ObjectType", "Stats.Group.ActionIdProperties", GroupsId, id, group));

            CFGStatsGroup read = GroupParam("Stats.Group.ActionIdProperties", id);
            Assert.Equal(new[] { group.Name, "changed" }, new[] { read.Name, read.Description });
            Assert.Equal(new[] { teamLeaderId }, Members(read, "TeamLeaders").Select(r => (string)r["ObjectID"]));
            // The listing follows the rename.
            Assert.Equal(group.Name, ModuleHost.Listing(GroupsId, GroupsType).Single(r => r.ID == id).Name);
        }

        [Fact]
        public void RemovedStatsGroupIsGoneFromTheListingAndCannotBeRemovedTwice()
        {
            string id = CreateGroup(ModuleHost.Unique());

            ModuleHost.Ok(ModuleHost.Run(GroupManager, "Stats.Group.ObjectType", "Stats.Group.ActionIdRemove", GroupsId, id, null));

            Assert.DoesNotContain(ModuleHost.Listing(GroupsId, GroupsType), r => r.ID == id);
            // A second remove of the same id fails with a does not exist message.
            Assert.Contains("does not exist", ModuleHost.Error(ModuleHost.Run(GroupManager, "Stats.Group.ObjectType", "Stats.Group.ActionIdRemove", GroupsId, id, null)));
        }

        [Fact]
        public void StatsGroupNeedsANameThatNoOtherGroupHas()
        {
            string name = ModuleHost.Unique();
            CreateGroup(name);
            string otherId = CreateGroup(ModuleHost.Unique());

            CFGStatsGroup duplicate = GroupParam("Stats.Group.Container.ActionIdNew", string.Empty);
            // Surrounding blanks and upper case do not make a new name: " ABC " clashes with an
            // existing abc.
            duplicate.Name = " " + name.ToUpperInvariant() + " ";
            Assert.Contains("exists already", ModuleHost.Error(ModuleHost.Run("ActionManager.StatsGroup.Container", GroupsType, "Stats.Group.Container.ActionIdNew", GroupsId, string.Empty, duplicate)));
            duplicate.Name = string.Empty;
            // An empty name is refused with exactly this text.
            Assert.Equal("A statistics group needs a name.", ModuleHost.Error(ModuleHost.Run("ActionManager.StatsGroup.Container", GroupsType, "Stats.Group.Container.ActionIdNew", GroupsId, string.Empty, duplicate)));

            CFGStatsGroup rename = GroupParam("Stats.Group.ActionIdProperties", otherId);
            string otherName = rename.Name;
            rename.Name = name;
            // Renaming another group to the taken name is refused the same way.
            Assert.Contains("exists already", ModuleHost.Error(ModuleHost.Run(GroupManager, "Stats.Group.ObjectType", "Stats.Group.ActionIdProperties", GroupsId, otherId, rename)));
            // The refused rename stored nothing: the other group keeps its name, and the listing
            // shows the taken name once.
            Assert.Equal(otherName, GroupParam("Stats.Group.ActionIdProperties", otherId).Name);
            Assert.Single(ModuleHost.Listing(GroupsId, GroupsType), r => r.Name == name);
        }

        [Fact]
        public void CheckingEmployeesRefusesMembersWithoutLicense()
        {
            string userId = CreateUser(out string account);
            CFGStatsGroup group = GroupParam("Stats.Group.Container.ActionIdNew", string.Empty);
            group.Name = ModuleHost.Unique();
            // The empty GUID serves as the group id for the first two checks.
            string newId = ATGuid.EmptyGuid().ToString();

            // With no employees the check passes.
            ModuleHost.Ok(ModuleHost.Run(GroupManager, "Stats.Group.ObjectType", "Stats.Group.ActionIdCheckEmployees", GroupsId, newId, group));
            AddMember(group, "Employees", userId);
            // Once a user without a statistics licence is added, the check fails, names that
            // account and ends with a full stop.
            Assert.Equal("These users have no license for the statistics: " + account + ".",
                ModuleHost.Error(ModuleHost.Run(GroupManager, "Stats.Group.ObjectType", "Stats.Group.ActionIdCheckEmployees", GroupsId, newId, group)));
            // A random id that names no group fails with does not exist.
            Assert.Contains("does not exist", ModuleHost.Error(ModuleHost.Run(GroupManager, "Stats.Group.ObjectType", "Stats.Group.ActionIdCheckEmployees", GroupsId, Guid.NewGuid().ToString(), group)));
        }

        [Fact]
        public void CheckingTheGroupsLicenseReadsTheGroupAndRefusesAMissingOne()
        {
            string id = CreateGroup(ModuleHost.Unique());
            CFGStatsGroup group = GroupParam("Stats.Group.ActionIdProperties", id);

            // The licence check passes for the stored group and for the empty GUID, and fails for
            // an id that names no group.
            ModuleHost.Ok(ModuleHost.Run(GroupManager, "Stats.Group.ObjectType", "Stats.Group.ActionIdCheckLicense", GroupsId, id, group));
            ModuleHost.Ok(ModuleHost.Run(GroupManager, "Stats.Group.ObjectType", "Stats.Group.ActionIdCheckLicense", GroupsId, ATGuid.EmptyGuid().ToString(), group));
            Assert.Contains("does not exist", ModuleHost.Error(ModuleHost.Run(GroupManager, "Stats.Group.ObjectType", "Stats.Group.ActionIdCheckLicense", GroupsId, Guid.NewGuid().ToString(), group)));
        }

        [Fact]
        public void DeletedPersonalDataIsGoneFromTheDataListingAndCannotBeDeletedTwice()
        {
            string userId = CreateUser(out _);
            // A user made by CreateUser is listed in the personal data straight away.
            Assert.Contains(ModuleHost.Listing(DataId, DataType), r => r.ID == userId);

            ModuleHost.Ok(ModuleHost.Run("ActionManager.StatsData", "Stats.Data.ObjectType", "Stats.Data.ActionIdDelete", DataId, userId, null));

            Assert.DoesNotContain(ModuleHost.Listing(DataId, DataType), r => r.ID == userId);
            // Deleting again fails with no personal data.
            Assert.Contains("no personal data", ModuleHost.Error(ModuleHost.Run("ActionManager.StatsData", "Stats.Data.ObjectType", "Stats.Data.ActionIdDelete", DataId, userId, null)));
        }

        [Fact]
        public void PersonalDataOfTheSelectionIsDeletedOnlyWhenAllAreKnown()
        {
            string[] userIds = { CreateUser(out _), CreateUser(out _) };
            // Two known users plus one random GUID in a single multi-selection.
            var withUnknown = new ATVisualParamObjectMultiSelect(userIds.Concat(new[] { Guid.NewGuid().ToString() }));

            // One unknown entry refuses the whole selection: both known users are still listed
            // afterwards.
            Assert.Contains("no personal data", ModuleHost.Error(ModuleHost.Run("ActionManager.StatsData.Container", DataType, "Stats.Data.Container.ActionIdDeleteMultiple", DataId, string.Empty, withUnknown)));
            Assert.Equal(2, ModuleHost.Listing(DataId, DataType).Count(r => userIds.Contains(r.ID)));

            // The same users without the unknown one are all deleted.
            ModuleHost.Ok(ModuleHost.Run("ActionManager.StatsData.Container", DataType, "Stats.Data.Container.ActionIdDeleteMultiple", DataId, string.Empty, new ATVisualParamObjectMultiSelect(userIds)));
            Assert.DoesNotContain(ModuleHost.Listing(DataId, DataType), r => userIds.Contains(r.ID));
        }

        [Fact]
        public void StatsListingsKeepOnlyWhatTheFulltextMatches()
        {
            string userId = CreateUser(out string account);
            string otherUserId = CreateUser(out _);
            IATVisualFilter dataFilter = ModuleHost.Filter(DataType, "Filter.Stats.Data.Fulltext", account);
            // Only the ids of the two users made here are compared; other rows of the listing are
            // ignored.
            Assert.Equal(new[] { userId }, ModuleHost.Listing(DataId, DataType, dataFilter).Select(r => r.ID).Where(id => id == userId || id == otherUserId));

            string word = ModuleHost.Unique();
            // The word sits only in the description, so the group filter searches descriptions as
            // well.
            string describedId = CreateGroup(ModuleHost.Unique(), "for " + word);
            string otherGroupId = CreateGroup(ModuleHost.Unique());
            IATVisualFilter groupFilter = ModuleHost.Filter(GroupsType, "Filter.Stats.Groups.Fulltext", word);
            Assert.Equal(new[] { describedId }, ModuleHost.Listing(GroupsId, GroupsType, groupFilter).Select(r => r.ID));
            // The unfiltered listing still holds the group the filter left out.
            Assert.Contains(ModuleHost.Listing(GroupsId, GroupsType), r => r.ID == otherGroupId);
        }

        [Fact]
        public void StatsGeneralSettingsAreReadBackAndInvalidOnesRefused()
        {
            const string manager = "ActionManager.StatsGeneralSettings.Container";
            const string actionId = "Stats.GeneralSettings.Container.ActionIdSettings";
            var settings = ModuleHost.Parameter<CFGStatsGeneralSettings>(manager, actionId, string.Empty, string.Empty);
            // Each value is flipped between two valid choices so the save changes something: level
            // 2 becomes 1 and any other becomes 2; 90 days become 180 and any other becomes 90.
            settings.DataProtectionLevel = settings.DataProtectionLevel == 2 ? 1 : 2;
            settings.DeleteAfterDays = settings.DeleteAfterDays == 90 ? 180 : 90;
            // The minutes run from 10 to 59, taken from the current second: at second 7 this is
            // 4:17, which reads back as 04:17, hence the 0 prefix.
            settings.DeleteTime = "4:" + (DateTime.Now.Second % 50 + 10);
            settings.RecordingActivated = !settings.RecordingActivated;

            ModuleHost.Ok(ModuleHost.Run(manager, "Stats.GeneralSettings.Container.ObjectType", actionId, string.Empty, string.Empty, settings));

            var read = ModuleHost.Parameter<CFGStatsGeneralSettings>(manager, actionId, string.Empty, string.Empty);
            Assert.Equal(new object[] { settings.DataProtectionLevel, settings.DeleteAfterDays, "0" + settings.DeleteTime, settings.RecordingActivated },
                new object[] { read.DataProtectionLevel, read.DeleteAfterDays, read.DeleteTime, read.RecordingActivated });

            // Each wrong value is tried on its own fresh copy of the stored settings: hour 25, 45
            // days and protection level 7 must each be refused.
            foreach (Action<CFGStatsGeneralSettings> wrong in new Action<CFGStatsGeneralSettings>[] { s => s.DeleteTime = "25:00", s => s.DeleteAfterDays = 45, s => s.DataProtectionLevel = 7 })
            {
                var invalid = ModuleHost.Parameter<CFGStatsGeneralSettings>(manager, actionId, string.Empty, string.Empty);
                wrong(invalid);
                ModuleHost.Error(ModuleHost.Run(manager, "Stats.GeneralSettings.Container.ObjectType", actionId, string.Empty, string.Empty, invalid));
            }

            read = ModuleHost.Parameter<CFGStatsGeneralSettings>(manager, actionId, string.Empty, string.Empty);
            // The refused saves left the values of the good save in place.
            Assert.Equal(new object[] { settings.DataProtectionLevel, settings.DeleteAfterDays, "0" + settings.DeleteTime }, new object[] { read.DataProtectionLevel, read.DeleteAfterDays, read.DeleteTime });
        }

        [Fact]
        public void StatsLicenseCheckNamesTheAgentsMissingALicense()
        {
            const string licenseId = "00000000-0000-0000-0001-000000000205";
            // The call-center configuration manager is fetched from the loader so that an agent
            // can be added directly.
            var callCenter = (CCConfigurationManager)ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, "CCConfigurationManager");
            string before = ModuleHost.Parameter<ATVisualParamString>("ActionManager.StatsLicense", "Stats.License.ActionIdCheck", licenseId, string.Empty).Value;
            // The agent count before the change predicts the count in the message.
            int agentsBefore = callCenter.GetUserGuids().Count;

            Guid agent = Guid.NewGuid();
            // Adds one agent with a new GUID; the finally block removes it again even if an
            // assertion fails.
            callCenter.SetUserData(agent, "agent");
            try
            {
                string missing = ModuleHost.Parameter<ATVisualParamString>("ActionManager.StatsLicense", "Stats.License.ActionIdCheck", licenseId, string.Empty).Value;
                // With one agent added, the message names agentsBefore + 1 agents; with 2 before,
                // it reads 3 x.
                Assert.Contains((agentsBefore + 1) + " x Atlas Call Center Agent", missing);
                Assert.NotEqual(before, missing);
            }
            finally
            {
                callCenter.OnUserRemoved(agent);
            }

            // Run as an action with no parameter, after the agent is removed, the check succeeds.
            ModuleHost.Ok(ModuleHost.Run("ActionManager.StatsLicense", "Stats.License.ObjectType", "Stats.License.ActionIdCheck", licenseId, string.Empty, null));
        }

        private static CFGStatsGroup GroupParam(string a_actionId, string a_id)
        {
            // Container actions, recognised by their prefix, go to the container manager; all
            // other group actions go to GroupManager.
            string manager = a_actionId.StartsWith("Stats.Group.Container.") ? "ActionManager.StatsGroup.Container" : GroupManager;
            return ModuleHost.Parameter<CFGStatsGroup>(manager, a_actionId, GroupsId, a_id);
        }

        private static List<DataRow> Members(CFGStatsGroup a_group, string a_list)
        {
            // Single fails when the list name is missing or appears twice.
            return a_group.Groups.Single(g => g.Id == a_list).Members.Tables[0].Rows.Cast<DataRow>().ToList();
        }

        private static void AddMember(CFGStatsGroup a_group, string a_list, string a_userId)
        {
            DataTable members = a_group.Groups.Single(g => g.Id == a_list).Members.Tables[0];
            DataRow row = members.NewRow();
            // Selected, ObjectID and ObjectType are the columns filled for a member; other columns
            // keep their defaults.
            row["Selected"] = false;
            row["ObjectID"] = a_userId;
            row["ObjectType"] = "User.ObjectType";
            members.Rows.Add(row);
        }

        private static string CreateGroup(string a_name, string a_description = "")
        {
            CFGStatsGroup group = GroupParam("Stats.Group.Container.ActionIdNew", string.Empty);
            group.Name = a_name;
            group.Description = a_description;
            // Creates the group and returns the id from the result parameter.
            return ((CFGStatsGroup)ModuleHost.Ok(ModuleHost.Run("ActionManager.StatsGroup.Container", GroupsType, "Stats.Group.Container.ActionIdNew", GroupsId, string.Empty, group)).Param).Id;
        }

        /// <summary>A new user in a new branch; the statistics take it as a person.</summary>
        private static string CreateUser(out string a_account)
        {
            // A lambda cannot capture an out parameter, so the account is also copied into a local
            // for the callback.
            string account = a_account = ModuleHost.Unique();
            return ModuleHost.NewUser(ModuleHost.NewBranch(ModuleHost.Unique()), "Tests", u => u.AccountName = account);
        }
    }
}
