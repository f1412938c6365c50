/*
 * Exercises the template action manager through the module host. Template parts are viewed,
 * edited, saved and read back; templates are deleted and duplicated; refused saves are checked;
 * and templates are looked up the way the resource explorer resolves them for the tree.
 * NewConfigGroup supplies the GUIDs of a fresh group's part templates, each created under one
 * branch that the whole class shares. View fetches a part's parameter through the properties
 * action named after the part, and Save runs that same action with the edited parameter. Change
 * and Refused chain View and Save with an edit in between; Change then reads the part back, while
 * Refused returns the error text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Template;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using CALBEREL.Atlas.Visualization.Config.ConfigGroup;
using CALBEREL.Atlas.Visualization.Config.Template;
using Xunit;

namespace ConfigModule.Tests
{
    /// <summary>
    /// The parts of a template (ActionManager.Template), their deletion and duplication, and the templates as the tree
    /// shows them. Each test works on the templates of its own config group, as the admin client does.
    /// </summary>
    public class TemplateTests
    {
        /// <summary>
        /// Manager through which every view, save, delete and duplicate in this class runs.
        /// </summary>
        private const string TemplateManager = "ActionManager.Template";
        /// <summary>
        /// Object id of the templates node: the container argument of every run here and the parent
        /// the tree gives each template.
        /// </summary>
        private const string Templates = "00000000-0000-0000-0000-000000000254";

        /// <summary>
        /// Created on first use and then shared by all tests of the class; each NewConfigGroup call
        /// adds a config group under this branch.
        /// </summary>
        private static readonly Lazy<string> s_branchId = new Lazy<string>(() => ModuleHost.NewBranch(ModuleHost.Unique()));

        #region template parts: view, change, read back

        [Fact]
        public void ClientPartChangedIsReadBack()
        {
            // A config group of its own, so the edits here never meet those of other tests.
            CFGConfigGroup group = NewConfigGroup();
            string name = ModuleHost.Unique();
            // The current value is read first so the change can flip it, whatever the default is.
            bool autoStart = View<CFGTemplateClient>(group.GuidClient, "Client").CommanderAutoStart;

            CFGTemplateClient read = Change<CFGTemplateClient>(group.GuidClient, "Client", p =>
            {
                p.Name = name;
                p.Description = "client settings";
                p.CommanderAutoStart = !autoStart;
                p.DashboardUrl = "https://dashboard.example/" + name;
                p.SettingPageLoggingVisible = !p.SettingPageLoggingVisible;
            });

            Assert.Equal(name, read.Name);
            Assert.Equal("client settings", read.Description);
            Assert.Equal(!autoStart, read.CommanderAutoStart);
            Assert.Equal("https://dashboard.example/" + name, read.DashboardUrl);
            // Saving keeps the template's own GUID and its link to the config group's template
            // container.
            Assert.Equal(group.GuidClient, read.Guid);
            Assert.Equal(group.GuidTemplateContainer, read.GuidTemplateContainer);
        }

        [Fact]
        public void ContactListPartChangedIsReadBack()
        {
            CFGConfigGroup group = NewConfigGroup();
            string name = ModuleHost.Unique();

            CFGTemplateContactList read = Change<CFGTemplateContactList>(group.GuidContactList, "ContactList", p =>
            {
                p.Name = name;
                p.AllowDefaultRelationship = false;
                // Relationship types travel as enum names in strings, while the mode is set as the
                // enum value itself.
                p.DefaultRelationshipForOwnBranch = ATUserRelationshipType.TeamMember.ToString();
                p.DefaultRelationshipForExternal = ATUserRelationshipType.External.ToString();
                p.DefaultRelationshipMode = ATUserRelationshipMode.Mutual;
            });

            Assert.Equal(name, read.Name);
            Assert.False(read.AllowDefaultRelationship);
            Assert.Equal(ATUserRelationshipType.TeamMember.ToString(), read.DefaultRelationshipForOwnBranch);
            Assert.Equal(ATUserRelationshipType.External.ToString(), read.DefaultRelationshipForExternal);
            Assert.Equal(ATUserRelationshipMode.Mutual, read.DefaultRelationshipMode);
        }

        [Fact]
        public void PresencePartChangedIsReadBack()
        {
            CFGConfigGroup group = NewConfigGroup();
            string name = ModuleHost.Unique();
            // These locals take the values set inside the edit, so the assertions can compare
            // against them after Change returns.
            int inactiveAfter = 0, prefetch = 0;
            bool consoleLocked = false;
            string defaultProfile = null;

            CFGTemplatePresence read = Change<CFGTemplatePresence>(group.GuidPresence, "Presence", p =>
            {
                p.Name = name;
                // Each value is derived from the current one, so the save is a real change; for
                // example an inactive time of 10 becomes 37.
                p.SetInactiveAfter = inactiveAfter = p.SetInactiveAfter + 27;
                p.SetInactiveWhenConsoleLocked = consoleLocked = !p.SetInactiveWhenConsoleLocked;
                p.SyncPrefetch = prefetch = p.SyncPrefetch + 3;
                // The default profile is only captured, not changed, to check that saving the
                // other fields leaves it as it was.
                defaultProfile = p.DefaultProfileTemplate;
                // The first admin pattern is edited in place inside the parameter; only its
                // voicemail flag is checked afterwards.
                CFGTemplatePresencePresenceProfile profile = p.AdminPatterns.First();
                profile.CallForwardingType = "fwd_all";
                profile.CallForwardingNumberTemplateOff = false;
                profile.CallForwardingNumberTemplateVoicemailCompany = true;
            });

            Assert.Equal(name, read.Name);
            Assert.Equal(inactiveAfter, read.SetInactiveAfter);
            Assert.Equal(consoleLocked, read.SetInactiveWhenConsoleLocked);
            Assert.Equal(prefetch, read.SyncPrefetch);
            Assert.Equal(defaultProfile, read.DefaultProfileTemplate);
            Assert.True(read.AdminPatterns.First().CallForwardingNumberTemplateVoicemailCompany);
        }

        [Fact]
        public void LanguagePartChangedIsReadBack()
        {
            CFGConfigGroup group = NewConfigGroup();
            string name = ModuleHost.Unique();
            CFGTemplateLanguage before = View<CFGTemplateLanguage>(group.GuidLanguage, "Language");
            // Any supported language other than the current one; First throws if the template
            // supports just one language.
            string other = before.SupportedLanguages.Keys.First(l => l != before.Language);

            CFGTemplateLanguage read = Change<CFGTemplateLanguage>(group.GuidLanguage, "Language", p =>
            {
                p.Name = name;
                p.Language = other;
            });

            Assert.Equal(name, read.Name);
            Assert.Equal(other, read.Language);
        }

        [Fact]
        public void MobileControlPartChangedIsReadBackAndShownInTheTemplatesContainerByItsName()
        {
            CFGConfigGroup group = NewConfigGroup();
            string name = ModuleHost.Unique();

            CFGTemplateMobileControl read = Change<CFGTemplateMobileControl>(group.GuidMobileControl, "MobileControl", p =>
            {
                p.Name = name;
                p.Description = "mobile of " + name;
                p.KeepAliveWLAN = 120;
                p.PopupDelay = 5;
                p.PopupModeExternal = true;
                p.PopupModeInternal = false;
                p.PopupModeMobile = true;
                p.SyncJournal = true;
                p.UCWebSmartphoneURL = "https://ucweb.example/" + name;
            });

            Assert.Equal(name, read.Name);
            Assert.Equal(120, read.KeepAliveWLAN);
            Assert.Equal(5, read.PopupDelay);
            Assert.True(read.PopupModeExternal);
            Assert.False(read.PopupModeInternal);
            Assert.True(read.PopupModeMobile);
            Assert.True(read.SyncJournal);
            Assert.Equal("https://ucweb.example/" + name, read.UCWebSmartphoneURL);

            // The template as the resource explorer resolves it under the templates node: it
            // carries the saved name and description and the template manager, and its object data
            // names the part as the category.
            IATVisualObject resource = TreeResource(group.GuidMobileControl);
            Assert.Equal(name, resource.Name);
            Assert.Equal("mobile of " + name, resource.Description);
            Assert.Equal("Template.Object", resource.ObjectType);
            Assert.Equal(Templates, resource.ParentID);
            Assert.Same(ModuleHost.Manager(TemplateManager), ((ATVisualObject)resource).ActionManager);
            var info = (CFGTemplateInfo)resource.ObjectData;
            Assert.Equal("MobileControl", info.Category);
            Assert.Equal(name, info.Name);
        }

        [Fact]
        public void TelephonyPartChangedIsReadBack()
        {
            CFGConfigGroup group = NewConfigGroup();
            string name = ModuleHost.Unique();
            // Values before the change; the edit derives the new ones from them and the assertions
            // compare against them.
            CFGTemplateTelephony before = View<CFGTemplateTelephony>(group.GuidTelephony, "Telephony");

            CFGTemplateTelephony read = Change<CFGTemplateTelephony>(group.GuidTelephony, "Telephony", p =>
            {
                p.Name = name;
                p.ArchiveJournalInterval = before.ArchiveJournalInterval + 30;
                p.NotificationEMail = !before.NotificationEMail;
                p.AnyDeviceEnabled = !before.AnyDeviceEnabled;
                // The overrides are replaced by a dictionary with the single key "de".
                p.ConferencingDialInOverrides = new Dictionary<string, string> { { "de", "+49 30 1234" } };
            });

            Assert.Equal(name, read.Name);
            Assert.Equal(before.ArchiveJournalInterval + 30, read.ArchiveJournalInterval);
            Assert.Equal(!before.NotificationEMail, read.NotificationEMail);
            Assert.Equal(!before.AnyDeviceEnabled, read.AnyDeviceEnabled);
            Assert.Equal("+49 30 1234", read.ConferencingDialInOverrides["de"]);
            // The telephony template reads back pointing at the client template of the same config
            // group.
            Assert.Equal(group.GuidClient, read.GuidClient);
        }

        [Fact]
        public void InstantMessagingPartChangedIsReadBack()
        {
            CFGConfigGroup group = NewConfigGroup();
            string name = ModuleHost.Unique();
            CFGTemplateInstantMessaging before = View<CFGTemplateInstantMessaging>(group.GuidInstantMessaging, "InstantMessaging");

            CFGTemplateInstantMessaging read = Change<CFGTemplateInstantMessaging>(group.GuidInstantMessaging, "InstantMessaging", p =>
            {
                p.Name = name;
                p.ArchiveGroupChatsOnly = !before.ArchiveGroupChatsOnly;
                // A fixed size, so the read-back value can be compared directly.
                p.AttachmentsMaxSize = 25;
            });

            Assert.Equal(name, read.Name);
            Assert.Equal(!before.ArchiveGroupChatsOnly, read.ArchiveGroupChatsOnly);
            Assert.Equal(25, read.AttachmentsMaxSize);
        }

        [Fact]
        public void FederationPartChangedIsReadBack()
        {
            CFGConfigGroup group = NewConfigGroup();
            string name = ModuleHost.Unique();

            CFGTemplateFederation read = Change<CFGTemplateFederation>(group.GuidFederation, "Federation", p =>
            {
                p.Name = name;
                p.Description = "federation of " + name;
            });

            Assert.Equal(name, read.Name);
            Assert.Equal("federation of " + name, read.Description);
        }

        [Fact]
        public void PasswordComplexityPartChangedIsReadBack()
        {
            CFGConfigGroup group = NewConfigGroup();
            string name = ModuleHost.Unique();

            CFGTemplatePasswordComplexity read = Change<CFGTemplatePasswordComplexity>(group.GuidPasswordComplexity, "PasswordComplexity", p =>
            {
                p.Name = name;
                // Only ComplexityHigh is set; the Complexity value and the ComplexityNone flag
                // read back consistent with it.
                p.ComplexityHigh = true;
            });

            Assert.Equal(name, read.Name);
            Assert.Equal(ATUserPasswordComplexity.High, read.Complexity);
            Assert.True(read.ComplexityHigh);
            Assert.False(read.ComplexityNone);
        }

        #endregion

        #region delete, duplicate, tree

        [Fact]
        public void DeletedTemplateIsGoneFromTheTree()
        {
            CFGConfigGroup group = NewConfigGroup();
            string name = ModuleHost.Unique();
            // Saved once so the template has a name and appears in the tree before it is deleted.
            Change<CFGTemplateClient>(group.GuidClient, "Client", p => p.Name = name);
            Assert.NotNull(TreeResource(group.GuidClient));

            // Delete runs on the templates node with the template's GUID and no parameter.
            ModuleHost.Ok(ModuleHost.Run(TemplateManager, "Template.Object", "Template.ActionTemplateDelete", Templates, group.GuidClient.ToString(), null));

            Assert.Null(TreeResource(group.GuidClient));
            // The part can still be viewed by its GUID after deletion, but it no longer holds the
            // saved name.
            Assert.NotEqual(name, View<CFGTemplateClient>(group.GuidClient, "Client").Name);
        }

        [Fact]
        public void DuplicatedTemplateIsANewTemplateWithTheSameSettings()
        {
            CFGConfigGroup group = NewConfigGroup();
            string name = ModuleHost.Unique();
            // Announcement templates are edited as a generic parameter by key; this one is saved
            // with a rule count of 3.
            ChangeAnnouncement(group.GuidAnnouncement, name, "3");

            IATVisualActionResult result = ModuleHost.Ok(ModuleHost.Run(TemplateManager, "Template.Object", "Template.ActionTemplateDuplicate", Templates, group.GuidAnnouncement.ToString(), null));
            // The result of the duplicate action carries the GUID of the new template.
            ATGuid copy = ((ATVisualParamGuid)result.Param).Value;

            Assert.NotEqual(group.GuidAnnouncement, copy);
            ATVisualParamGeneric read = View<ATVisualParamGeneric>(copy, "Announcement");
            Assert.Equal(name, read["Name"]);
            Assert.Equal("rules of " + name, read["Description"]);
            Assert.Equal("3", read["RuleCount"]);
            // The tree files the copy under the announcement rule template category.
            Assert.Equal("UMSAnnouncementRuleTemplate", ((CFGTemplateInfo)TreeResource(copy).ObjectData).Category);

            // the copy is a template of its own: changing the original leaves the copy as it was
            ChangeAnnouncement(group.GuidAnnouncement, name + "_changed", "5");
            Assert.Equal("3", View<ATVisualParamGeneric>(copy, "Announcement")["RuleCount"]);
            Assert.Equal(name, TreeResource(copy).Name);
        }

        #endregion

        #region rules and error paths

        [Fact]
        public void ClientHotkeysWithoutKeyOrUsedTwiceAreRefusedAndNotSaved()
        {
            CFGConfigGroup group = NewConfigGroup();
            string name = ModuleHost.Unique();
            Change<CFGTemplateClient>(group.GuidClient, "Client", p => p.Name = name);

            // Refused returns the error text, which must equal the resource string for a missing
            // hotkey; here the pickup hotkey is turned on with no key set by this test.
            Assert.Equal(CALBEREL.Atlas.Config.Base.ResX.Ids_TemplateClientHotkeyMissing, Refused<CFGTemplateClient>(group.GuidClient, "Client", p =>
            {
                p.Name = name + "_missing";
                p.HotkeyPickupActive = true;
            }));

            // A fresh view, so nothing from the refused edit above is carried over.
            CFGTemplateClient twice = View<CFGTemplateClient>(group.GuidClient, "Client");
            twice.Name = name + "_twice";
            twice.HotkeyBringToFrontActive = true;
            // The hotkey keys are enum-typed properties, set by value name through reflection.
            SetEnum(twice, "HotkeyBringToFrontKey", "F8");
            twice.HotkeyPickupActive = true;
            SetEnum(twice, "HotkeyPickupKey", "F8");
            Assert.Equal(CALBEREL.Atlas.Config.Base.ResX.Ids_TemplateClientHotkeyDuplicates, ModuleHost.Error(Save(group.GuidClient, "Client", twice)));
            // The refused save leaves the name from the last successful save.
            Assert.Equal(name, View<CFGTemplateClient>(group.GuidClient, "Client").Name);

            // the same key with another modifier is another hotkey
            twice.HotkeyPickupModifierControl = true;
            // The same parameter object, with only a Control modifier added to the pickup hotkey,
            // now saves.
            ModuleHost.Ok(Save(group.GuidClient, "Client", twice));
            CFGTemplateClient read = View<CFGTemplateClient>(group.GuidClient, "Client");
            Assert.Equal(name + "_twice", read.Name);
            Assert.True(read.HotkeyPickupModifierControl);
            // Only the pickup hotkey gained the modifier; the bring-to-front hotkey still lacks
            // it.
            Assert.False(read.HotkeyBringToFrontModifierControl);
        }

        [Fact]
        public void ContactListDefaultRelationshipsOutsideTheAllowedOnesAreRefused()
        {
            CFGConfigGroup group = NewConfigGroup();
            // The stored value, checked again after both refusals to show that nothing was saved.
            string original = View<CFGTemplateContactList>(group.GuidContactList, "ContactList").DefaultRelationshipForExternal;

            // Colleague is a known relationship type that the template refuses for external
            // contacts; the second edit uses a name that is no relationship type at all.
            Refused<CFGTemplateContactList>(group.GuidContactList, "ContactList", p => p.DefaultRelationshipForExternal = ATUserRelationshipType.Colleague.ToString());
            Refused<CFGTemplateContactList>(group.GuidContactList, "ContactList", p => p.DefaultRelationshipForOwnBranch = "NoSuchRelationship");
            Assert.Equal(original, View<CFGTemplateContactList>(group.GuidContactList, "ContactList").DefaultRelationshipForExternal);
        }

        [Fact]
        public void OnlyAnnouncementTemplatesOfferDuplicationAndOtherTemplatesAreRefused()
        {
            CFGConfigGroup group = NewConfigGroup();
            ChangeAnnouncement(group.GuidAnnouncement, ModuleHost.Unique(), "1");
            Change<CFGTemplateClient>(group.GuidClient, "Client", p => p.Name = ModuleHost.Unique());

            // Duplication is offered for the announcement template, whose info has no Hidden
            // property, and hidden for the client template.
            Assert.Null(DuplicateInfo(group.GuidAnnouncement).GetProperty("Hidden"));
            Assert.Equal(true, DuplicateInfo(group.GuidClient).GetProperty("Hidden"));

            // Running the duplicate anyway is refused, both for the client template and for a new
            // GUID that names no template.
            ModuleHost.Error(ModuleHost.Run(TemplateManager, "Template.Object", "Template.ActionTemplateDuplicate", Templates, group.GuidClient.ToString(), null));
            ModuleHost.Error(ModuleHost.Run(TemplateManager, "Template.Object", "Template.ActionTemplateDuplicate", Templates, Guid.NewGuid().ToString(), null));
        }

        [Fact]
        public void DeletingPresenceAndUmsTemplatesRemovesThemThroughTheirOwnManagers()
        {
            CFGConfigGroup group = NewConfigGroup();
            Change<CFGTemplatePresence>(group.GuidPresence, "Presence", p => p.Name = ModuleHost.Unique());
            ChangeAnnouncement(group.GuidAnnouncement, ModuleHost.Unique(), "2");

            // Presence and announcement templates are deleted through the same template action as
            // the other parts.
            foreach (ATGuid template in new[] { group.GuidPresence, group.GuidAnnouncement })
            {
                ModuleHost.Ok(ModuleHost.Run(TemplateManager, "Template.Object", "Template.ActionTemplateDelete", Templates, template.ToString(), null));
                Assert.Null(TreeResource(template));
            }

            // Viewing the deleted announcement template still yields a parameter, but without the
            // RuleCount key it was saved with.
            Assert.False(View<ATVisualParamGeneric>(group.GuidAnnouncement, "Announcement").ContainsParam("RuleCount"));
        }

        /// <summary>
        /// Each row names a part and the object id the new template is opened and saved with: the
        /// templates node's own id for most parts, and a different id for the contact list part.
        /// </summary>
        [Theory]
        [InlineData("Client", Templates)]
        [InlineData("InstantMessaging", Templates)]
        [InlineData("MobileControl", Templates)]
        [InlineData("Presence", Templates)]
        [InlineData("ContactList", "00000000-0000-0000-0000-000000000000")]
        public void NewTemplateSavedOnTheTemplatesNodeExistsWithTheGivenValues(string a_part, string a_newTemplateId)
        {
            string name = ModuleHost.Unique();
            // Fetched as the common base type, so only name and description are set on the new
            // template.
            var param = ModuleHost.Parameter<CFGTemplateBase>(TemplateManager, "Template.ActionIdProperty." + a_part, Templates, a_newTemplateId);
            param.Name = name;
            param.Description = "new " + a_part;

            // Saving with the same id creates a new template instead of changing an existing one.
            ModuleHost.Ok(ModuleHost.Run(TemplateManager, "Template.Object", "Template.ActionIdProperty." + a_part, Templates, a_newTemplateId, param));

            // the module lists no templates of the templates node: the new template's GUID from the host's state
            ATGuid created = ATTemplateManager.Instance.TemplateQuery(a_part).Single(t => t.Name == name).Guid;
            CFGTemplateBase read = View<CFGTemplateBase>(created, a_part);
            Assert.Equal(created, read.Guid);
            Assert.Equal(name, read.Name);
            Assert.Equal("new " + a_part, read.Description);
            // The tree files the new template under the part it was made for.
            Assert.Equal(a_part, ((CFGTemplateInfo)TreeResource(created).ObjectData).Category);
        }

        #endregion

        #region helpers

        /// <summary>A new config group: one template for each part, with no settings until first saved.</summary>
        private static CFGConfigGroup NewConfigGroup() => (CFGConfigGroup)ModuleHost.Ok(ModuleHost.RunNewConfigGroup(s_branchId.Value, ModuleHost.Unique())).Param;

        /// <summary>
        /// Fetches a part's parameter through the properties action named after the part, on the
        /// templates node, with the template's GUID as object id; T is the parameter type that part
        /// yields.
        /// </summary>
        private static T View<T>(ATGuid a_template, string a_part) where T : class
        {
            return ModuleHost.Parameter<T>(TemplateManager, "Template.ActionIdProperty." + a_part, Templates, a_template.ToString());
        }

        /// <summary>
        /// Runs the same properties action with an edited parameter and returns the result
        /// unchecked, so callers can assert either success or error.
        /// </summary>
        private static IATVisualActionResult Save(ATGuid a_template, string a_part, IATVisualParamObject a_param)
        {
            return ModuleHost.Run(TemplateManager, "Template.Object", "Template.ActionIdProperty." + a_part, Templates, a_template.ToString(), a_param);
        }

        /// <summary>Views the part, edits it, saves it and reads it back.</summary>
        private static T Change<T>(ATGuid a_template, string a_part, Action<T> a_edit) where T : class, IATVisualParamObject
        {
            T param = View<T>(a_template, a_part);
            a_edit(param);
            // The save is checked with Ok, and the part is then viewed again so the caller sees
            // what was stored rather than its own edited object.
            ModuleHost.Ok(Save(a_template, a_part, param));
            return View<T>(a_template, a_part);
        }

        /// <summary>Views the part, edits it and saves it: the save is refused; the error's text.</summary>
        private static string Refused<T>(ATGuid a_template, string a_part, Action<T> a_edit) where T : class, IATVisualParamObject
        {
            T param = View<T>(a_template, a_part);
            a_edit(param);
            // Unlike Change, nothing is read back; callers that need to show the refusal saved
            // nothing view the part themselves.
            return ModuleHost.Error(Save(a_template, a_part, param));
        }

        /// <summary>
        /// Announcement parts are handled as a generic parameter: name, description and rule count
        /// are written by key, with the description derived as "rules of " plus the name.
        /// </summary>
        private static void ChangeAnnouncement(ATGuid a_template, string a_name, string a_ruleCount)
        {
            Change<ATVisualParamGeneric>(a_template, "Announcement", p =>
            {
                p["Name"] = a_name;
                p["Description"] = "rules of " + a_name;
                p["RuleCount"] = a_ruleCount;
            });
        }

        private static IATVisualObject TreeResource(ATGuid a_template)
        {
            // Resolves the template as the tree does, through the module's resource explorer under
            // the templates node; the tests take a null result to mean the template is gone from
            // the tree.
            var explorer = (ICFGResourceExplorer)ModuleHost.Module.GetObject("CFGDefines.ResourceExplorer");
            return explorer.GetResource(Templates, a_template.ToString(), "Template.Object");
        }

        private static ATVisualActionInfo DuplicateInfo(ATGuid a_template)
        {
            // The duplicate action's info for the template; Single fails unless the manager offers
            // exactly one such info.
            return ModuleHost.Manager(TemplateManager).GetActionInfos(a_template.ToString(), "Template.Object", null).Single(i => i.ActionID == "Template.ActionTemplateDuplicate");
        }

        /// <summary>Sets a property of an enum type (the hotkeys' Key) by the value's name.</summary>
        private static void SetEnum(object a_object, string a_property, string a_value)
        {
            var property = a_object.GetType().GetProperty(a_property);
            // GetProperty yields null for an unknown property name, and Enum.Parse throws if the
            // value is not a member of the property's enum type.
            property.SetValue(a_object, Enum.Parse(property.PropertyType, a_value));
        }

        #endregion
    }
}
