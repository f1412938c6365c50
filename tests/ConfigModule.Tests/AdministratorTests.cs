/*
 * Runs the administrator part of the configuration module end to end through ModuleHost. Each test
 * creates administrators with account names from ModuleHost.Unique through the container manager's
 * new action. It then drives the single-administrator manager's properties and delete actions, and
 * checks the outcome through the administrators listing, the log container listing or the action
 * infos. The helpers follow one pattern: fetch the parameter object an action offers, fill it in,
 * run the action, then read back through Properties or Listed. Because the names are unique, the
 * checks pick out their own administrators by ID or account among any others in the same listing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config.Administrator;
using Xunit;

namespace ConfigModule.Tests
{
    public class AdministratorTests
    {
        /// <summary>
        /// ID of the administrators container. Every administrator action here passes it as the
        /// container ID, and Listed lists it.
        /// </summary>
        private const string Container = "00000000-0000-0000-0000-0000000002A0";
        /// <summary>
        /// ID of the container whose listing holds the log entries written when administrators
        /// change.
        /// </summary>
        private const string LogContainer = "00000000-0000-0000-0001-0000000002A0";
        /// <summary>
        /// ID of the administrator the properties action reports as IsDefaultAdmin. The tests
        /// expect deletes of it to leave it listed.
        /// </summary>
        private const string BuiltIn = "00000000-0000-0000-0000-000000000004";
        /// <summary>
        /// Manager for actions on the container as a whole, new and delete multiple. AdminManager
        /// handles actions on one administrator and answers GetActionInfos.
        /// </summary>
        private const string ContainerManager = "ActionManager.Administrator.Container";
        private const string AdminManager = "ActionManager.Administrator";

        [Fact]
        public void NewAdministratorIsListedAndReadBackByItsProperties()
        {
            string account = ModuleHost.Unique();

            // The lambda runs on the parameter after NewParam filled it, so it adds to those
            // values. Lastname stays "Last" plus the account.
            string id = NewAdmin(account, a => { a.Firstname = "Ada"; a.EMail = account + "@example.invalid"; a.RoleConfigVoicemail = true; });

            CFGAdministrator read = Properties(id);
            Assert.Equal(account, read.Accountname);
            Assert.Equal("Last" + account, read.Lastname);
            Assert.Equal(account + "@example.invalid", read.EMail);
            Assert.True(read.RoleConfigVoicemail);
            Assert.False(read.RoleSuperadmin);
            Assert.False(read.IsDefaultAdmin);
            // The listing name is the last name, a comma and then the first name, so the Lastname
            // from NewParam comes first.
            Assert.Equal("Last" + account + ", Ada", Listed().Single(r => r.ID == id).Name);
        }

        [Fact]
        public void ChangedPropertiesAreReadBack()
        {
            string id = NewAdmin(ModuleHost.Unique());
            // The object read through the properties action is edited and handed back to the same
            // action, which saves it.
            CFGAdministrator admin = Properties(id);
            admin.Description = "changed";
            admin.Locked = true;
            admin.LockDescription = "on leave";
            admin.RoleSuperadmin = true;

            ModuleHost.Ok(ModuleHost.Run(AdminManager, "Administrator", "Administrator.ActionIdProperties", Container, id, admin));

            CFGAdministrator read = Properties(id);
            Assert.Equal("changed", read.Description);
            Assert.True(read.Locked);
            Assert.Equal("on leave", read.LockDescription);
            Assert.True(read.RoleSuperadmin);
            // The listing carries the whole administrator as ObjectData, so the saved lock shows
            // there without a properties call.
            Assert.True(((CFGAdministrator)((ATVisualObject)Listed().Single(r => r.ID == id)).ObjectData).Locked);
        }

        [Fact]
        public void DeletedAdministratorIsGoneFromTheListing()
        {
            string id = NewAdmin(ModuleHost.Unique());

            ModuleHost.Ok(ModuleHost.Run(AdminManager, "Administrator", "Administrator.ActionIdDelete", Container, id, null));

            Assert.DoesNotContain(Listed(), r => r.ID == id);
            // A second delete of the same ID fails, and the error text names that ID.
            Assert.Contains(id, ModuleHost.Error(ModuleHost.Run(AdminManager, "Administrator", "Administrator.ActionIdDelete", Container, id, null)));
        }

        [Fact]
        public void DeleteMultipleRemovesTheSelectedAdministratorsButNotTheBuiltInOne()
        {
            string first = NewAdmin(ModuleHost.Unique()), second = NewAdmin(ModuleHost.Unique()), kept = NewAdmin(ModuleHost.Unique());

            // Multi-delete runs on the container manager with the container as both container and
            // object ID. The built-in ID in the selection stays while the others go, and the
            // action still reports success.
            ModuleHost.Ok(ModuleHost.Run(ContainerManager, "Administrator.Container", "Administrator.Container.ActionIdDeleteMultiple", Container, Container,
                new ATVisualParamObjectMultiSelect(new[] { first, BuiltIn, second })));

            List<string> listed = Listed().Select(r => r.ID).ToList();
            Assert.DoesNotContain(first, listed);
            Assert.DoesNotContain(second, listed);
            Assert.Contains(kept, listed);
            Assert.Contains(BuiltIn, listed);
        }

        [Fact]
        public void DeletionWritesALogEntryThatItsDetailsShow()
        {
            string account = ModuleHost.Unique();
            string id = NewAdmin(account);

            ModuleHost.Ok(ModuleHost.Run(AdminManager, "Administrator", "Administrator.ActionIdDelete", Container, id, null));

            // The log entry's ChangedObject is the deleted administrator's last name, so "Last"
            // plus the unique account picks out this test's entry among the others.
            IATVisualObject entry = ModuleHost.Listing(LogContainer, "Administrator.Log.Container").Single(e => ((CFGAdministratorLog)e.ObjectData).ChangedObject == "Last" + account);
            var details = ModuleHost.Parameter<CFGAdministratorLog>("ActionManager.AdministratorLog", "Administrator.Log.ActionIdDetails", LogContainer, entry.ID);
            Assert.Equal("Last" + account, details.ChangedObject);
            // The details the log action offers must agree with the copy the listing carries in
            // ObjectData.
            Assert.Equal(((CFGAdministratorLog)entry.ObjectData).Admin, details.Admin);
            Assert.Equal(((CFGAdministratorLog)entry.ObjectData).Created, details.Created);
            Assert.False(string.IsNullOrEmpty(details.Admin));
            Assert.Contains("Administrators", details.ChangedObjectContainer);
            // RoleSuperadmin comes back set on the entry, although this administrator was created
            // without that role.
            Assert.True(details.RoleSuperadmin);
        }

        [Fact]
        public void FulltextFilterListsTheAdministratorsWhoseAccountOrNameMatches()
        {
            string account = ModuleHost.Unique(), firstname = ModuleHost.Unique();
            string byAccount = NewAdmin(account), byName = NewAdmin(ModuleHost.Unique(), a => a.Firstname = firstname);

            // Fulltext matches the account name, and the match ignores case, since the upper-cased
            // first name still finds byName. Each search yields exactly one administrator because
            // both values are unique.
            Assert.Equal(new[] { byAccount }, Listed(account).Select(r => r.ID));
            Assert.Equal(new[] { byName }, Listed(firstname.ToUpperInvariant()).Select(r => r.ID));
            // Without a filter, the same administrator is listed among all the rest.
            Assert.Contains(Listed(), r => r.ID == byAccount);
        }

        [Fact]
        public void LogFulltextFilterListsTheEntriesOfTheMatchingObject()
        {
            string account = ModuleHost.Unique();
            ModuleHost.Ok(ModuleHost.Run(AdminManager, "Administrator", "Administrator.ActionIdDelete", Container, NewAdmin(account), null));
            ModuleHost.Ok(ModuleHost.Run(AdminManager, "Administrator", "Administrator.ActionIdDelete", Container, NewAdmin(ModuleHost.Unique()), null));

            // Two deletes log two entries. Filtered on the first account, only entries whose
            // ChangedObject contains it remain, while the unfiltered listing still holds entries
            // of other objects.
            List<IATVisualObject> entries = ModuleHost.Listing(LogContainer, "Administrator.Log.Container", ModuleHost.Filter("Administrator.Log.Container", "Filter.Administrators.Log.Fulltext", account));
            Assert.NotEmpty(entries);
            Assert.All(entries, e => Assert.Contains(account, ((CFGAdministratorLog)e.ObjectData).ChangedObject));
            Assert.Contains(ModuleHost.Listing(LogContainer, "Administrator.Log.Container"), e => !((CFGAdministratorLog)e.ObjectData).ChangedObject.Contains(account));
        }

        [Fact]
        public void BuiltInAdministratorIsNeitherDeletedNorOfferedForDeletion()
        {
            // Only an error is required here. The checks below show that the administrator is
            // unchanged.
            ModuleHost.Error(ModuleHost.Run(AdminManager, "Administrator", "Administrator.ActionIdDelete", Container, BuiltIn, null));

            Assert.Contains(Listed(), r => r.ID == BuiltIn);
            Assert.True(Properties(BuiltIn).IsDefaultAdmin);
            // Delete is still among the action infos for the built-in administrator but carries
            // the hidden property, which a new administrator's delete does not.
            Assert.True(IsDeleteHidden(BuiltIn));
            Assert.False(IsDeleteHidden(NewAdmin(ModuleHost.Unique())));
        }

        [Fact]
        public void LockWithoutDescriptionAndTakenAccountNameAreRefused()
        {
            string account = ModuleHost.Unique();
            string id = NewAdmin(account);
            CFGAdministrator admin = Properties(id);
            admin.Locked = true;
            // A blank lock description counts as missing, so the save is refused and the stored
            // Locked flag stays false.
            admin.LockDescription = " ";
            ModuleHost.Error(ModuleHost.Run(AdminManager, "Administrator", "Administrator.ActionIdProperties", Container, id, admin));
            Assert.False(Properties(id).Locked);

            CFGAdministrator locked = NewParam(ModuleHost.Unique());
            locked.Locked = true;
            // Creating an administrator that is locked with no lock description is refused, and no
            // administrator with that account appears.
            ModuleHost.Error(ModuleHost.Run(ContainerManager, "Administrator.Container", "Administrator.Container.ActionIdNew", Container, ATGuid.EmptyGuid().ToString(), locked));
            Assert.DoesNotContain(Listed(), r => ((CFGAdministrator)((ATVisualObject)r).ObjectData).Accountname == locked.Accountname);

            // A new administrator with a taken account name is refused with a message naming the
            // account, and exactly one administrator with that name remains.
            Assert.Contains(account, ModuleHost.Error(ModuleHost.Run(ContainerManager, "Administrator.Container", "Administrator.Container.ActionIdNew", Container, ATGuid.EmptyGuid().ToString(), NewParam(account))));
            Assert.Single(Listed(), r => ((CFGAdministrator)((ATVisualObject)r).ObjectData).Accountname == account);
        }

        #region helpers

        /// <summary>
        /// Fetches the parameter the new action offers, with the empty GUID as object ID, then
        /// fills account, last name and password from the account so that each value is unique per
        /// test.
        /// </summary>
        private static CFGAdministrator NewParam(string a_account)
        {
            CFGAdministrator admin = ModuleHost.Parameter<CFGAdministrator>(ContainerManager, "Administrator.Container.ActionIdNew", Container, ATGuid.EmptyGuid().ToString());
            admin.Accountname = a_account;
            admin.Lastname = "Last" + a_account;
            admin.Password = "Secret-" + a_account;
            return admin;
        }

        /// <summary>
        /// Creates an administrator and returns the Id the new action puts into the result's Param.
        /// a_set, when given, adjusts the parameter before the run.
        /// </summary>
        internal static string NewAdmin(string a_account, Action<CFGAdministrator> a_set = null)
        {
            CFGAdministrator admin = NewParam(a_account);
            a_set?.Invoke(admin);
            return ((CFGAdministrator)ModuleHost.Ok(ModuleHost.Run(ContainerManager, "Administrator.Container", "Administrator.Container.ActionIdNew", Container, ATGuid.EmptyGuid().ToString(), admin)).Param).Id;
        }

        private static CFGAdministrator Properties(string a_id)
        {
            // Reads an administrator as the parameter its properties action offers, the same
            // object that action takes back to save.
            return ModuleHost.Parameter<CFGAdministrator>(AdminManager, "Administrator.ActionIdProperties", Container, a_id);
        }

        /// <summary>
        /// Lists the container and adds the fulltext filter element only when a text is given. Null
        /// lists everything.
        /// </summary>
        private static List<IATVisualObject> Listed(string a_fulltext = null) =>
            ModuleHost.Listing(Container, "Administrator.Container", a_fulltext == null ? null : ModuleHost.Filter("Administrator.Container", "Filter.Administrators.Fulltext", a_fulltext));

        private static bool IsDeleteHidden(string a_id)
        {
            // Asks the manager directly for the administrator's action infos, passing no object
            // info, and takes the delete entry. Single fails if that entry is absent or appears
            // twice.
            ATVisualActionInfo info = ModuleHost.Manager(AdminManager).GetActionInfos(a_id, "Administrator", null).Single(i => i.ActionID == "Administrator.ActionIdDelete");
            // Compared with a boxed true, so a missing or non-boolean property reads as not
            // hidden.
            return Equals(info.GetProperty(ATVisualActionInfo.SYS_VISUAL_ACTION_PROPERTY_HIDDEN), true);
        }

        #endregion
    }
}
