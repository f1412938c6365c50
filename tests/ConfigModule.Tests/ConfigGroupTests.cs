/*
 * Tests config groups, and actions on a group's users, through the container manager; the group
 * properties are also tested through the config group manager. Each test builds a branch with a
 * unique name and adds groups and users with the shared helpers. It then checks the outcome by
 * reading properties, resolving paths with FromPath, listing a group, or watching PinViolators.
 * Actions on several users take either a multi-select of object infos built by Selected, or a
 * parameter fetched with the user IDs joined by commas as the object ID. Group multi-deletes and
 * user resets finish later and are polled with Eventually.
 */
using System.Linq;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Template;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config.ConfigGroup;
using CALBEREL.Atlas.Visualization.Config.User;
using Xunit;
using static ConfigModule.Tests.ModuleHost;

namespace ConfigModule.Tests
{
    /// <summary>Config groups, their listing, and the actions on several of their users (through "ActionManager.Container"; the properties also through "ActionManager.ConfigGroup").</summary>
    public class ConfigGroupTests
    {
        /// <summary>
        /// Object type of a config group. It is used to run group and user actions and to list a
        /// group's users.
        /// </summary>
        private const string GroupType = "ConfigGroup.ObjectType";

        #region Config groups

        [Fact]
        public void NewConfigGroupIsReadBackByItsPropertiesAndFoundByItsPath()
        {
            string name = Unique();
            string branch = NewBranch(name, p => p.FunctionSms = ATTemplateFunctionTypes.Blocked);
            string group = NewConfigGroup(branch, "Einkauf");

            var read = ModuleHost.Parameter<CFGConfigGroup>(Container, "ConfigGroup.ActionProperties", branch, group);
            Assert.Equal("Einkauf", read.Name);
            Assert.Equal(name, read.BranchName);
            Assert.False(read.IsDefault);
            // The branch blocks SMS, so a new group in it reads SMS as None.
            Assert.Equal(ATTemplateFunctionTypes.None, read.FunctionSms);

            // run again with the group's ID, the action saves the group's functions
            read.FunctionPresence = ATTemplateFunctionTypes.Disabled;
            // The branch is the object here and the container is the root, while the group ID
            // inside the parameter picks the group to save.
            ModuleHost.Ok(ModuleHost.Run(Container, "Branch.ObjectType", "ConfigGroup.ActionNew", OrgRoot, branch, read));
            read = ModuleHost.Parameter<CFGConfigGroup>(Container, "ConfigGroup.ActionProperties", branch, group);
            // A function set apart from the default group reads back with Customized added, while
            // telephony, left alone, stays Enabled.
            Assert.Equal(ATTemplateFunctionTypes.Disabled | ATTemplateFunctionTypes.Customized, read.FunctionPresence);
            Assert.Equal(ATTemplateFunctionTypes.Enabled, read.FunctionTelephony);

            // a function set otherwise than in the default group keeps its setting when the group is saved as read
            read.FunctionPresence = ATTemplateFunctionTypes.Individual;
            ModuleHost.Ok(ModuleHost.Run(Container, "Branch.ObjectType", "ConfigGroup.ActionNew", OrgRoot, branch, read));
            read = ModuleHost.Parameter<CFGConfigGroup>(Container, "ConfigGroup.ActionProperties", branch, group);
            // Saving the object exactly as read, with Customized already set, still reads back
            // Individual plus Customized.
            ModuleHost.Ok(ModuleHost.Run(Container, "Branch.ObjectType", "ConfigGroup.ActionNew", OrgRoot, branch, read));
            Assert.Equal(ATTemplateFunctionTypes.Individual | ATTemplateFunctionTypes.Customized, ModuleHost.Parameter<CFGConfigGroup>(Container, "ConfigGroup.ActionProperties", branch, group).FunctionPresence);

            // a name the branch has already is refused, in another branch it is not
            ModuleHost.Error(RunNewConfigGroup(branch, "EINKAUF"));
            // The same name in another branch is accepted, and the first group still resolves by
            // its own path.
            ModuleHost.Ok(RunNewConfigGroup(NewBranch(Unique()), "Einkauf"));
            Assert.Equal(group, FromPath(name + "/Einkauf"));
        }

        [Fact]
        public void ChangedConfigGroupPropertiesAreReadBack()
        {
            string name = Unique();
            string branch = NewBranch(name);
            string group = NewConfigGroup(branch, "Alt");
            // The second group supplies a taken name to try below.
            NewConfigGroup(branch, "Andere");

            var param = ModuleHost.Parameter<CFGConfigGroup>(Container, "ConfigGroup.ActionProperties", branch, group);
            param.Name = "Neu";
            param.Description = "umbenannt";
            ModuleHost.Ok(ModuleHost.Run(Container, GroupType, "ConfigGroup.ActionProperties", branch, group, param));

            var read = ModuleHost.Parameter<CFGConfigGroup>(Container, "ConfigGroup.ActionProperties", branch, group);
            Assert.Equal("Neu", read.Name);
            Assert.Equal("umbenannt", read.Description);
            Assert.Equal(group, FromPath(name + "/Neu"));
            // The old path resolves to nothing, so FromPath follows the current name.
            Assert.Equal(string.Empty, FromPath(name + "/Alt"));

            // the name of the other group is refused
            read.Name = "Andere";
            // The refused rename leaves the group findable under its new name.
            ModuleHost.Error(ModuleHost.Run(Container, GroupType, "ConfigGroup.ActionProperties", branch, group, read));
            Assert.Equal(group, FromPath(name + "/Neu"));
        }

        [Fact]
        public void ConfigGroupManagerShowsAndSavesTheGroupsProperties()
        {
            string name = Unique();
            string branch = NewBranch(name);
            string group = NewConfigGroup(branch, "Vertrieb");

            // The config group manager offers the same properties parameter. What it saves shows
            // up when read through the container manager and by path.
            var param = ModuleHost.Parameter<CFGConfigGroup>("ActionManager.ConfigGroup", "ConfigGroup.ActionProperties", branch, group);
            Assert.Equal(new object[] { "Vertrieb", name, false }, new object[] { param.Name, param.BranchName, param.IsDefault });
            param.Name = "Verkauf";
            param.Description = "über die Gruppe";
            ModuleHost.Ok(ModuleHost.Run("ActionManager.ConfigGroup", GroupType, "ConfigGroup.ActionProperties", branch, group, param));

            var read = ModuleHost.Parameter<CFGConfigGroup>(Container, "ConfigGroup.ActionProperties", branch, group);
            Assert.Equal(new[] { "Verkauf", "über die Gruppe" }, new[] { read.Name, read.Description });
            Assert.Equal(group, FromPath(name + "/Verkauf"));
        }

        [Fact]
        public void DeletedConfigGroupIsGoneWithItsUsersButTheDefaultGroupStays()
        {
            string name = Unique();
            string branch = NewBranch(name);
            string group = NewConfigGroup(branch, "Weg");
            NewUser(group, "Weg");

            ModuleHost.Ok(ModuleHost.Run(Container, GroupType, "ConfigGroup.ActionDelete", branch, group, new ATVisualParamBoolean(false)));

            Assert.Equal(string.Empty, FromPath(name + "/Weg"));
            // The branch's count in the root listing drops to 0, since the deleted group's user
            // went with it.
            Assert.Equal(0, Listing(OrgRoot, "ContainerOrganizationRoot.ObjectType").Single(r => r.ID == branch).ObjectData);

            // deleting it again fails each time alike: the failed delete is not left running
            string failed = ModuleHost.Error(ModuleHost.Run(Container, GroupType, "ConfigGroup.ActionDelete", branch, group, new ATVisualParamBoolean(false)));
            Assert.Equal(failed, ModuleHost.Error(ModuleHost.Run(Container, GroupType, "ConfigGroup.ActionDelete", branch, group, new ATVisualParamBoolean(false))));

            string defaultGroup = FromPath(name);
            // The default group, resolved from the branch name alone, cannot be deleted and still
            // resolves afterwards.
            ModuleHost.Error(ModuleHost.Run(Container, GroupType, "ConfigGroup.ActionDelete", branch, defaultGroup, new ATVisualParamBoolean(false)));
            Assert.Equal(defaultGroup, FromPath(name));
        }

        [Fact]
        public void DeleteMultipleRemovesEverySelectedConfigGroupInTheBackground()
        {
            string name = Unique();
            string branch = NewBranch(name);
            string first = NewConfigGroup(branch, "Eins");
            string second = NewConfigGroup(branch, "Zwei");
            NewConfigGroup(branch, "Drei");

            // Deleting several groups is a branch action: the container is the root, the object is
            // the branch, and the selection holds the group IDs.
            ModuleHost.Ok(ModuleHost.Run(Container, "Branch.ObjectType", "ConfigGroup.ActionIdDeleteMultiple", OrgRoot, branch, new ATVisualParamObjectMultiSelect(new[] { first, second })));

            // Polled, because the deletes finish in the background. The unselected group must
            // remain.
            Assert.True(Eventually(() => FromPath(name + "/Eins") == string.Empty && FromPath(name + "/Zwei") == string.Empty));
            Assert.NotEqual(string.Empty, FromPath(name + "/Drei"));
        }

        [Fact]
        public void UserResetOfAConfigGroupResetsTheVoicemailPinOfItsUsersOnly()
        {
            string name = Unique();
            string branch = NewBranch(name);
            string group = NewConfigGroup(branch, "Reset");
            string reset = NewUser(group, "Reset", u => u.VoicemailPin = "444444");
            string kept = NewUser(FromPath(name), "Bleibt", u => u.VoicemailPin = "555555");
            // An empty group offers the reset with UsersExist false.
            Assert.False(ModuleHost.Parameter<CFGUserReset>(Container, "ConfigGroup.ActionUserReset", branch, NewConfigGroup(branch, "Leer")).UsersExist);

            var param = ModuleHost.Parameter<CFGUserReset>(Container, "ConfigGroup.ActionUserReset", branch, group);
            Assert.True(param.UsersExist);
            param.Security_VoicemailPin = true;
            ModuleHost.Ok(ModuleHost.Run(Container, GroupType, "ConfigGroup.ActionUserReset", branch, group, param));

            // Only the group's user drops out of PinViolators. A user of the default group in the
            // same branch stays in it.
            Assert.True(Eventually(() => !PinViolators().Contains(reset)));
            Assert.Contains(kept, PinViolators());
        }

        [Fact]
        public void GetFromPathFindsTheDefaultGroupOfABranchAndAGroupByItsNames()
        {
            string name = Unique();
            string branch = NewBranch(name);
            string group = NewConfigGroup(branch, "Pfad");

            // The bare branch name resolves to the group flagged IsDefault.
            Assert.True(ModuleHost.Parameter<CFGConfigGroup>(Container, "ConfigGroup.ActionProperties", branch, FromPath(name)).IsDefault);
            // The lookup trims spaces around each name and ignores case in both the branch and the
            // group part.
            Assert.Equal(group, FromPath(" " + name.ToUpperInvariant() + " / pfad "));
            // An unknown group, and below an unknown branch, yield the empty string rather than an
            // error.
            Assert.Equal(string.Empty, FromPath(name + "/Unbekannt"));
            Assert.Equal(string.Empty, FromPath(Unique()));
        }

        #endregion

        #region The users of a config group

        [Fact]
        public void ListingOfAConfigGroupShowsItsUsersAndTheFilterExcludesTheOthers()
        {
            string group = NewConfigGroup(NewBranch(Unique()), "Liste");
            string meier = NewUser(group, "Meier");
            string schulz = NewUser(group, "Schulz");

            var listed = Listing(group, GroupType);
            // OrderBy on a bool puts false first, so meier comes before schulz whatever order the
            // listing returned.
            Assert.Equal(new[] { meier, schulz }, listed.Select(r => r.ID).OrderBy(i => i == schulz));
            // The name passed to NewUser shows as the last name before the comma.
            Assert.Equal("Meier, Anna", listed.Single(r => r.ID == meier).Name);
            Assert.All(listed, r => Assert.Equal("User.ObjectType", r.ObjectType));

            // The fulltext filter matches a lower-case part of the name, so only the other user
            // drops out.
            Assert.Equal(schulz, Assert.Single(Listing(group, GroupType, Filter(GroupType, "Filter.Users.Fulltext", "schul"))).ID);
        }

        [Fact]
        public void DeleteMultipleRemovesTheSelectedUsersAndCountsThoseItCannotDelete()
        {
            string group = NewConfigGroup(NewBranch(Unique()), "Loeschen");
            string[] users = { NewUser(group, "Eins"), NewUser(group, "Zwei"), NewUser(group, "Drei") };

            // Selected wraps the user IDs as object infos with the group as parent. The group is
            // both container and object ID.
            ModuleHost.Ok(ModuleHost.Run(Container, GroupType, "User.ActionIdDeleteMultiple", group, group, Selected(group, users[0], users[1])));
            Assert.Equal(users[2], Assert.Single(Listing(group, GroupType)).ID);

            // the user that is gone already is counted as not deleted, the other is deleted
            Assert.Contains("1", ModuleHost.Error(ModuleHost.Run(Container, GroupType, "User.ActionIdDeleteMultiple", group, group, Selected(group, users[0], users[2]))));
            // Besides the error, the second run still deletes the user that remained.
            Assert.Empty(Listing(group, GroupType));
        }

        [Fact]
        public void MoveMultipleMovesTheSelectedUsersIntoTheDestination()
        {
            string name = Unique();
            string branch = NewBranch(name);
            string from = NewConfigGroup(branch, "Von");
            string to = NewConfigGroup(branch, "Nach");
            string first = NewUser(from, "Eins"), second = NewUser(from, "Zwei");

            // The move parameter is fetched with both user IDs, joined by a comma, as the object
            // ID, and it lists both users.
            var param = ModuleHost.Parameter<CFGUserMove>(Container, "User.ActionIdMoveMultiple", from, first + "," + second);
            Assert.Equal(2, param.Users.Count);
            param.DestinationId = to;
            ModuleHost.Ok(ModuleHost.Run(Container, GroupType, "User.ActionIdMoveMultiple", from, from, param));
            Assert.Empty(Listing(from, GroupType));
            Assert.Equal(2, Listing(to, GroupType).Count);

            // a branch as destination means its default group; no destination is refused
            param = ModuleHost.Parameter<CFGUserMove>(Container, "User.ActionIdMoveMultiple", to, first + "," + second);
            param.DestinationId = branch;
            // A branch ID as destination puts the users into its default group, which FromPath
            // finds by the branch name.
            ModuleHost.Ok(ModuleHost.Run(Container, GroupType, "User.ActionIdMoveMultiple", to, to, param));
            Assert.Equal(2, Listing(FromPath(name), GroupType).Count);
            param.DestinationId = ATGuid.EmptyGuid().ToString();
            ModuleHost.Error(ModuleHost.Run(Container, GroupType, "User.ActionIdMoveMultiple", to, to, param));
        }

        [Fact]
        public void ResetMultipleResetsTheVoicemailPinOfTheSelectedUsersOnly()
        {
            string group = NewConfigGroup(NewBranch(Unique()), "Reset");
            string first = NewUser(group, "Eins", u => u.VoicemailPin = "666666"), second = NewUser(group, "Zwei", u => u.VoicemailPin = "777777"), kept = NewUser(group, "Drei", u => u.VoicemailPin = "888888");

            // The reset parameter uses the same comma-joined IDs and lists only the two selected
            // users.
            var param = ModuleHost.Parameter<CFGUserReset>(Container, "User.ActionIdResetMultiple", group, first + "," + second);
            Assert.Equal(2, param.Users.Count);
            param.Security_VoicemailPin = true;
            ModuleHost.Ok(ModuleHost.Run(Container, GroupType, "User.ActionIdResetMultiple", group, group, param));

            // Polls until neither selected user is a PIN violator. The unselected user in the same
            // group must still be one.
            Assert.True(Eventually(() => !PinViolators().Intersect(new[] { first, second }).Any()));
            Assert.Contains(kept, PinViolators());
        }

        [Fact]
        public void PinResetMultipleRemovesTheVoicemailPinOfTheSelectedUsersOnly()
        {
            string group = NewConfigGroup(NewBranch(Unique()), "Pin");
            string reset = NewUser(group, "Eins", u => u.VoicemailPin = "999999"), kept = NewUser(group, "Zwei", u => u.VoicemailPin = "000000");

            // The PIN reset takes a multi-select, and its effect is checked at once, without
            // Eventually.
            ModuleHost.Ok(ModuleHost.Run(Container, GroupType, "User.ActionIdPinResetMultiple", group, group, Selected(group, reset)));

            Assert.DoesNotContain(reset, PinViolators());
            Assert.Contains(kept, PinViolators());
        }

        [Fact]
        public void CheckDeleteFindsNoStatisticsGroupThatHoldsNewUsers()
        {
            string group = NewConfigGroup(NewBranch(Unique()), "Pruefen");
            // The check parameter is built directly with the IDs to check instead of being fetched
            // from the action.
            var param = new CFGUserCheck { Ids = new[] { NewUser(group, "Eins") } };

            // An empty Message in the result's parameter is read as no statistics group holding
            // the new user.
            Assert.Equal(string.Empty, ((CFGUserCheck)ModuleHost.Ok(ModuleHost.Run(Container, GroupType, "User.ActionIdCheckDelete", group, group, param)).Param).Message);
        }

        #endregion

        /// <summary>
        /// Builds a multi-select of user object infos, each with the given group as parent, for the
        /// actions on several users.
        /// </summary>
        private static ATVisualParamObjectMultiSelect Selected(string a_group, params string[] a_users)
        {
            return new ATVisualParamObjectMultiSelect(a_users.Select(u => new ATVisualObjectInfo(u, a_group, "User.ObjectType")));
        }
    }
}
