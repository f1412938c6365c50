/*
 * Tests the organization's branches through the container manager. It covers creating, renaming,
 * duplicating and deleting branches, resetting their users, their license contingents, and the FMC
 * and mobile control dialogs. Each test makes branches with names from Unique and runs actions
 * with the organization root as container and the branch ID as object. Results are checked through
 * the root's listing, the properties action, and FromPath, which resolves a branch name or a
 * "branch/group" path to a config group ID, or to an empty string when nothing matches.
 * Multi-deletes and user resets finish later, so those checks poll with Eventually.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CALBEREL.Atlas.License;
using CALBEREL.Atlas.Template;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config.Branch;
using CALBEREL.Atlas.Visualization.Config.ConfigGroup;
using CALBEREL.Atlas.Visualization.Config.Telephony;
using CALBEREL.Atlas.Visualization.Config.User;
using Xunit;
using static ConfigModule.Tests.ModuleHost;

namespace ConfigModule.Tests
{
    /// <summary>Branches and the organization's listing, through "ActionManager.Container".</summary>
    public class BranchTests
    {
        /// <summary>
        /// Object type of the organization root. It is used both to list the root and to run root
        /// actions such as creating a branch.
        /// </summary>
        private const string OrgRootType = "ContainerOrganizationRoot.ObjectType";
        private const string BranchType = "Branch.ObjectType";

        #region Branches

        [Fact]
        public void NewBranchIsListedInTheOrganizationAndReadBackByItsProperties()
        {
            string name = Unique();
            string id = NewBranch(name, p => { p.Description = "Nord"; p.FunctionFax = ATTemplateFunctionTypes.Blocked; });

            IATVisualObject listed = Assert.Single(Listing(OrgRoot, OrgRootType), r => r.ID == id);
            Assert.Equal(name, listed.Name);
            Assert.Equal(BranchType, listed.ObjectType);
            // A branch's ObjectData in the listing is a number: 0 for this new branch, and 1 in
            // the duplicate test for a branch holding one user.
            Assert.Equal(0, listed.ObjectData);

            var read = ModuleHost.Parameter<CFGBranch>(Container, "Branch.ActionProperties", OrgRoot, id);
            Assert.Equal(name, read.Name);
            Assert.Equal("Nord", read.Description);
            Assert.Equal(ATTemplateFunctionTypes.Blocked, read.FunctionFax);
            // A function left alone by the new action reads back as Unblocked.
            Assert.Equal(ATTemplateFunctionTypes.Unblocked, read.FunctionTelephony);
        }

        [Fact]
        public void NewBranchIsRefusedWithoutANameOrWithTheNameOfAnother()
        {
            string name = Unique();
            NewBranch(name);

            // An upper-cased copy of an existing name is refused, so the name check ignores case.
            // A name of only spaces is refused too.
            foreach (string wrong in new[] { name.ToUpperInvariant(), "  " })
            {
                var param = ModuleHost.Parameter<CFGBranch>(Container, "ContainerOrganizationRoot.ActionIdBranchNew", OrgRoot, OrgRoot);
                param.Name = wrong;
                Assert.NotEmpty(ModuleHost.Error(ModuleHost.Run(Container, OrgRootType, "ContainerOrganizationRoot.ActionIdBranchNew", OrgRoot, OrgRoot, param)));
            }

            // Neither refused call added a branch: exactly one branch of that name remains,
            // compared without case.
            Assert.Single(Listing(OrgRoot, OrgRootType), r => string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        [Fact]
        public void ChangedBranchPropertiesAreReadBackAndABlockedFunctionLeavesItsConfigGroups()
        {
            string name = Unique();
            string id = NewBranch(name);
            string other = NewBranch(Unique());

            var param = ModuleHost.Parameter<CFGBranch>(Container, "Branch.ActionProperties", OrgRoot, id);
            param.Name = name + "_neu";
            param.Description = "Süd";
            // Blocking telephony on the branch turns it to None in the branch's default group,
            // found by the new name, while presence there keeps a setting.
            param.FunctionTelephony = ATTemplateFunctionTypes.Blocked;
            ModuleHost.Ok(ModuleHost.Run(Container, BranchType, "Branch.ActionProperties", OrgRoot, id, param));

            var read = ModuleHost.Parameter<CFGBranch>(Container, "Branch.ActionProperties", OrgRoot, id);
            Assert.Equal(name + "_neu", read.Name);
            Assert.Equal("Süd", read.Description);
            Assert.Equal(ATTemplateFunctionTypes.Blocked, read.FunctionTelephony);
            var group = ModuleHost.Parameter<CFGConfigGroup>(Container, "ConfigGroup.ActionProperties", id, FromPath(name + "_neu"));
            Assert.Equal(ATTemplateFunctionTypes.None, group.FunctionTelephony);
            Assert.NotEqual(ATTemplateFunctionTypes.None, group.FunctionPresence);

            // the name of another branch is refused, and the branch keeps its own
            var rename = ModuleHost.Parameter<CFGBranch>(Container, "Branch.ActionProperties", OrgRoot, id);
            rename.Name = ModuleHost.Parameter<CFGBranch>(Container, "Branch.ActionProperties", OrgRoot, other).Name;
            // Taking another branch's name fails, and the read afterwards shows that the branch
            // kept its own name.
            ModuleHost.Error(ModuleHost.Run(Container, BranchType, "Branch.ActionProperties", OrgRoot, id, rename));
            Assert.Equal(name + "_neu", ModuleHost.Parameter<CFGBranch>(Container, "Branch.ActionProperties", OrgRoot, id).Name);
        }

        [Fact]
        public void DuplicatedBranchGetsCopiesOfTheConfigGroupsButNotTheUsers()
        {
            string name = Unique();
            string id = NewBranch(name);
            string group = NewConfigGroup(id, "Vertrieb");
            NewUser(group, "Duplikat");

            // The duplicate action proposes a name that starts with the source name followed by "
            // - ", and an empty description.
            var param = ModuleHost.Parameter<CFGBranch>(Container, "Branch.ActionDuplicate", OrgRoot, id);
            Assert.StartsWith(name + " - ", param.Name);
            Assert.Equal(string.Empty, param.Description);
            param.Name = name + "_Kopie";
            // The copy's new ID comes back in the result's Param.
            string copy = ((CFGBranch)ModuleHost.Ok(ModuleHost.Run(Container, BranchType, "Branch.ActionDuplicate", OrgRoot, id, param)).Param).Id;

            Assert.NotEqual(id, copy);
            List<IATVisualObject> branches = Listing(OrgRoot, OrgRootType);
            Assert.Equal(name + "_Kopie", Assert.Single(branches, r => r.ID == copy).Name);
            // The copy holds no users while the source keeps its one user.
            Assert.Equal(0, branches.Single(r => r.ID == copy).ObjectData);
            Assert.Equal(1, branches.Single(r => r.ID == id).ObjectData);
            // The copy has its own config group of the same name under its new path, with a
            // different ID and an empty listing.
            string copiedGroup = FromPath(name + "_Kopie/Vertrieb");
            Assert.NotEqual(string.Empty, copiedGroup);
            Assert.NotEqual(group, copiedGroup);
            Assert.Empty(Listing(copiedGroup, "ConfigGroup.ObjectType"));

            // a second copy under the same name is refused
            ModuleHost.Error(ModuleHost.Run(Container, BranchType, "Branch.ActionDuplicate", OrgRoot, id, param));
        }

        [Fact]
        public void DeletedBranchIsGoneFromTheOrganizationWithItsUsers()
        {
            string name = Unique();
            string id = NewBranch(name);
            // A user with this PIN shows up in PinViolators. After the branch is deleted the user
            // no longer does, which shows the user went with the branch.
            string user = NewUser(FromPath(name), "Weg", u => u.VoicemailPin = "555555");
            Assert.Contains(user, PinViolators());

            // The delete takes a boolean parameter, and false is passed here as in the config
            // group tests.
            ModuleHost.Ok(ModuleHost.Run(Container, BranchType, "Branch.ActionDelete", OrgRoot, id, new ATVisualParamBoolean(false)));

            Assert.DoesNotContain(Listing(OrgRoot, OrgRootType), r => r.ID == id);
            // With the branch gone, its name no longer resolves to a default group.
            Assert.Equal(string.Empty, FromPath(name));
            Assert.DoesNotContain(user, PinViolators());

            // a branch that is gone cannot be deleted
            ModuleHost.Error(ModuleHost.Run(Container, BranchType, "Branch.ActionDelete", OrgRoot, id, new ATVisualParamBoolean(false)));
        }

        [Fact]
        public void DeleteMultipleRemovesEverySelectedBranchInTheBackground()
        {
            string first = NewBranch(Unique());
            string second = NewBranch(Unique());
            string kept = NewBranch(Unique());

            // Multi-delete is a root action, run with the root as both container and object ID and
            // given the selected branch IDs.
            ModuleHost.Ok(ModuleHost.Run(Container, OrgRootType, "ContainerOrganizationRoot.ActionIdBranchDeleteMultiple", OrgRoot, OrgRoot,
                new ATVisualParamObjectMultiSelect(new[] { first, second })));

            // The deletes run in the background, so the listing is polled until both are gone. The
            // unselected branch must still be listed.
            Assert.True(Eventually(() => !Listing(OrgRoot, OrgRootType).Any(r => r.ID == first || r.ID == second)));
            Assert.Contains(Listing(OrgRoot, OrgRootType), r => r.ID == kept);
        }

        [Fact]
        public void UserResetOfABranchResetsTheVoicemailPinOfItsUsersOnly()
        {
            string name = Unique();
            string id = NewBranch(name);
            // Users with distinct PINs are placed in the branch's default group, in another group
            // of the same branch, and in a second branch. Only the first two belong to the reset.
            string inDefault = NewUser(FromPath(name), "Standard", u => u.VoicemailPin = "111111");
            string inGroup = NewUser(NewConfigGroup(id, "Technik"), "Technik", u => u.VoicemailPin = "222222");
            string elsewhere = NewUser(NewBranch(Unique()), "Anderswo", u => u.VoicemailPin = "333333");

            var param = ModuleHost.Parameter<CFGUserReset>(Container, "Branch.ActionUserReset", OrgRoot, id);
            // UsersExist is true because the branch has users. The config group test sees false
            // for an empty group.
            Assert.True(param.UsersExist);
            param.Security_VoicemailPin = true;
            ModuleHost.Ok(ModuleHost.Run(Container, BranchType, "Branch.ActionUserReset", OrgRoot, id, param));

            // Polls until neither reset user is a PIN violator, then confirms that the user of the
            // other branch still is.
            Assert.True(Eventually(() => !PinViolators().Intersect(new[] { inDefault, inGroup }).Any()));
            Assert.Contains(elsewhere, PinViolators());
        }

        [Fact]
        public void LicenseContingentsOfABranchShowItsUsersWaitingForALicenseThatTheServerLacks()
        {
            string name = Unique();
            string id = NewBranch(name);
            NewUser(FromPath(name), "Wartend");

            var param = ModuleHost.Parameter<CFGBranchLicenseContingentsParam>(Container, "Branch.ActionLicenseContingents", OrgRoot, id);
            DataTable table = param.ContingentConfiguration.Tables["ContingentInfo"];
            // The table has one column per product, suffixed with the product's index, and row 0
            // holds each product's code. The Collaboration column is therefore found by its code,
            // not by position.
            int column = Enumerable.Range(0, param.Products.Count).Single(i => (int)table.Rows[0]["ProductCode_" + i] == ATProductCode.Collaboration);

            // rows: licensed, handed to all branches, then this branch's configured, real, used, free, waiting
            Assert.Equal(7, table.Rows.Count);
            // Nothing is licensed, so row 0 is 0 for every product. The branch's one user is
            // counted in row 6, waiting, while row 4, used, stays 0.
            Assert.All(Enumerable.Range(0, param.Products.Count), i => Assert.Equal(0, table.Rows[0]["LicenseCount_" + i]));
            Assert.Equal(0, table.Rows[4]["LicenseCount_" + column]);
            Assert.Equal(1, table.Rows[6]["LicenseCount_" + column]);
            // Running the action with the parameter as offered succeeds.
            ModuleHost.Ok(ModuleHost.Run(Container, BranchType, "Branch.ActionLicenseContingents", OrgRoot, id, param));
        }

        [Fact]
        public void FmcAndMobileControlDialogsOpenForBranchConfigGroupAndSelectedUsers()
        {
            string name = Unique();
            string id = NewBranch(name);
            string group = FromPath(name);

            // Each job holds action, object type, container ID and object ID: the branch in the
            // root, the default group in the branch, and the group's users with the group as both
            // IDs.
            foreach (var job in new[] { Tuple.Create("Branch.ActionFMCConfiguration", BranchType, OrgRoot, id), Tuple.Create("ConfigGroup.ActionFMCConfiguration", "ConfigGroup.ObjectType", id, group),
                Tuple.Create("User.ActionIdFMCConfigurationMultiple", "ConfigGroup.ObjectType", group, group) })
            {
                // The parameter is fetched straight from the manager to check its type. The run
                // that follows passes null instead.
                Assert.IsType<CFGFMCConfigurationParam>(ModuleHost.Manager(Container).GetActionParameter(job.Item3, job.Item4, job.Item1));
                ModuleHost.Ok(ModuleHost.Run(Container, job.Item2, job.Item1, job.Item3, job.Item4, null));
            }

            Assert.IsType<CFGMobileControlConfigurationParam>(ModuleHost.Manager(Container).GetActionParameter(group, group, "User.ActionIdMobileControlConfigurationMultiple"));
            ModuleHost.Ok(ModuleHost.Run(Container, "ConfigGroup.ObjectType", "User.ActionIdMobileControlConfigurationMultiple", group, group, null));
        }

        #endregion
    }
}
