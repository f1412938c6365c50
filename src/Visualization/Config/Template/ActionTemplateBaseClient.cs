/*
 * Builds the editing model for a client configuration template and writes edits back into the
 * stored settings. GetParameter creates a CFGTemplateClient that carries the chat-behaviour and
 * hotkey choice lists. It fills the model from fresh default settings for the template root node,
 * or from stored settings looked up by GUID for any other node, and returns an error object if
 * anything throws. InitParamFromSettings copies every setting into the model and registers
 * per-field display info. InitSettingsFromParam validates the hotkeys before it copies anything
 * back, so a rejected edit leaves the settings object untouched. Chat behaviour is stored as one
 * integer that the model splits into a selection and a separate do-not-disturb flag, and joins
 * again on save.
 */
using CALBEREL.Atlas.ClientConfig;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Visualization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using Base = CALBEREL.Atlas.Config.Base;

namespace CALBEREL.Atlas.Visualization.Config.Template
{
    /// <summary>
    /// Abstract visual action shared by client template actions; subclasses call the two protected
    /// copy methods around loading and saving.
    /// </summary>
    internal abstract class ActionTemplateBaseClient : ATVisualAction
    {
        internal ActionTemplateBaseClient() : base() { }

        /// <summary>
        /// Choice list for the chat behaviour selector, rebuilt on each access: every enum value
        /// except None and DoNotDisturb, paired with its localized label. The label is read by
        /// reflection from the public static ResX property named "Ids_ChatBehaviour_" plus the enum
        /// member name, matched case-insensitively. If no such property exists, GetProperty returns
        /// null and the GetValue call throws, which GetParameter turns into an error object.
        /// </summary>
        private List<DictionaryEntry> AvailableChatBehaviours
        {
            get
            {
                // Filter irrelevant values and build a list
                return System.Enum.GetValues(typeof(ATChatBehaviourEnum))
                                  .Cast<int>()
                                  .Where(i => i != (int)ATChatBehaviourEnum.None && i != (int)ATChatBehaviourEnum.DoNotDisturb)
                                  .Select(i => new DictionaryEntry(i,
                                                                   typeof(Atlas.Config.Base.ResX)
                                                                         .GetProperty("Ids_ChatBehaviour_" + System.Enum.GetName(typeof(ATChatBehaviourEnum), i), BindingFlags.Public |
                                                                                                                                                                  BindingFlags.Static |
                                                                                                                                                                  BindingFlags.IgnoreCase |
                                                                                                                                                                  BindingFlags.GetProperty)
                                                                         .GetValue(null))).ToList();
            }
        }

        private Dictionary<Key, String> AvailableHotkeys
        {
            get
            {
                // Copies the configured hotkey names and replaces each space with the HTML
                // non-breaking space entity, so a name like "Num Lock" becomes "Num&nbsp;Lock";
                // keys stay unchanged.
                return ClientConfigSettings.AvailableHotkeys.Select(i => new KeyValuePair<Key, string>(i.Key, i.Value.Replace(" ", "&nbsp;"))).ToDictionary(i => i.Key, i => i.Value);
            }
        }

        /// <summary>
        /// Returns the filled template model for an object ID, or an ATVisualParamObjectError
        /// carrying the exception message if any step fails.
        /// </summary>
        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            // Everything below runs inside one catch, including the reflection lookups for the
            // choice lists and the settings query, so callers never receive an exception from this
            // method; a null object ID also ends up here as an error object.
            try
            {
                // Create result object
                CFGTemplateClient param = new CFGTemplateClient(AvailableChatBehaviours, AvailableHotkeys);

                // Get settings for current item
                ClientConfigSettings settings = null;
                // The template root node has no stored settings, so it gets a new settings object
                // created with the empty GUID, which means default values.
                if (a_objectID.Equals(CFGDefines.Templates.NodeID))
                {
                    settings = new ClientConfigSettings(ATGuid.EmptyGuid());
                }
                else
                {
                    // Any other object ID is treated as the GUID of stored client settings; a
                    // failing conversion or query is reported through the catch below.
                    settings = Atlas.Settings.ATUserSettingsManager.Instance.Query<Atlas.ClientConfig.ClientConfigSettings>(new ATGuid(a_objectID));
                }

                // Init param
                InitParamFromSettings(param, settings);

                // Add change observer (only for BaseClientTemplates)
                if (!a_objectID.Equals(CFGDefines.Templates.NodeID))
                {
                    // Only stored templates get a change listener; the root's default model is
                    // left without one.
                    param.AddChangeListener();
                }

                // Return param
                return param;
            }
            catch (System.Exception ex)
            {
                // Return error
                return new ATVisualParamObjectError(ex.Message);
            }
        }

        /// <summary>
        /// Copies each setting into the model, then registers display info for each editable
        /// property; GetParameter runs this before it attaches the change listener.
        /// </summary>
        protected void InitParamFromSettings(CFGTemplateClient param, ClientConfigSettings settings)
        {
            // Addressbooks
            param.AddressbooksConnectToNotesDefaultContactsFolder = settings.Addressbooks.ConnectToNotesDefaultContactsFolder;
            // Plain one-to-one copies; InitSettingsFromParam mirrors each of them in the opposite
            // direction.
            param.AddressbooksConnectToOutlookDefaultContactsFolder = settings.Addressbooks.ConnectToOutlookDefaultContactsFolder;
            param.AddressbooksPrioritizeLocalAddressbooksHigherThanVDir = settings.Addressbooks.PrioritizeLocalAddressbooksHigherThanVDir;

            // Commander
            param.CommanderAutoStart = settings.Commander.AutoStart;
            param.CommanderAutoStartAndQuitWithGroupwareClient = settings.Commander.AutoStartAndQuitWithGroupwareClient;
            param.CommanderAvailable = settings.Commander.Available;
            param.CommanderBringToFrontOnPhoneCall = settings.Commander.BringToFrontOnPhoneCall;
            // Only the low three bits hold the selected behaviour, so the DoNotDisturb flag is
            // stripped here; for example, a stored 13 gives 13 & 7 = 5.
            param.CommanderChatBehaviour = (settings.Commander.ChatBehaviour & 7);
            // The choice list leaves out None, so a masked value equal to None is shown as
            // GlobalChatIsAlwaysAvailable to keep the selector on a valid entry.
            if (param.CommanderChatBehaviour == (int)ATChatBehaviourEnum.None)
            {
                param.CommanderChatBehaviour = (int)ATChatBehaviourEnum.GlobalChatIsAlwaysAvailable;
            }
            param.CommanderChatDoNotDisturb = false;
            // DoNotDisturb is read from the unmasked stored value as a separate flag and becomes
            // the checkbox; InitSettingsFromParam ORs it back in on save.
            if ((settings.Commander.ChatBehaviour & (int)ATChatBehaviourEnum.DoNotDisturb) != (int)ATChatBehaviourEnum.None)
            {
                param.CommanderChatDoNotDisturb = true;
            }
            param.CommanderReplaceOSPhoneDialer = settings.Commander.ReplaceOSPhoneDialer;
            param.CommanderShowToastOnPhoneCall = settings.Commander.ShowToastOnPhoneCall;

            // Conversations
            param.ConversationsPopOut = settings.Conversations.PopOut;

            // Dashboard
            param.DashboardAutoActivateInContactCard = settings.Dashboard.AutoActivateInContactCard;
            param.DashboardAutoActivateInConversations = settings.Dashboard.AutoActivateInConversations;
            param.DashboardAvailable = settings.Dashboard.Available;
            param.DashboardShowBeforePickup = settings.Dashboard.ShowBeforePickup;
            param.DashboardUrl = settings.Dashboard.Url;
            // The default dashboard URL comes from the general settings rather than from this
            // template, and it is not written back on save.
            param.DashboardUrlDefault = ATGeneralSettingsManager.UrlDashboardDefault;

            // Common
            param.Description = settings.Description;

            // Miscellaneous
            param.ExtendedSettings = settings.Misc.ExtendedSettings;
            // Guid is copied for display only: InitSettingsFromParam writes back
            // GuidTemplateContainer but never Guid, so the settings keep their identity.
            param.Guid = settings.Guid;
            param.GuidTemplateContainer = settings.GuidTemplateContainer;

            // Hotkeys
            param.HotkeyBringToFrontActive = settings.Hotkeys.BringToFront.Active;
            // Each hotkey is held as three values (active, key and modifier mask) and copied back
            // the same way on save.
            param.HotkeyBringToFrontKey = settings.Hotkeys.BringToFront.Key;
            param.HotkeyBringToFrontModifiers = settings.Hotkeys.BringToFront.Modifiers;
            param.HotkeyDialSearchActive = settings.Hotkeys.DialSearch.Active;
            param.HotkeyDialSearchKey = settings.Hotkeys.DialSearch.Key;
            param.HotkeyDialSearchModifiers = settings.Hotkeys.DialSearch.Modifiers;
            param.HotkeyHangupActive = settings.Hotkeys.Hangup.Active;
            param.HotkeyHangupKey = settings.Hotkeys.Hangup.Key;
            param.HotkeyHangupModifiers = settings.Hotkeys.Hangup.Modifiers;
            param.HotkeyPickupActive = settings.Hotkeys.Pickup.Active;
            param.HotkeyPickupKey = settings.Hotkeys.Pickup.Key;
            param.HotkeyPickupModifiers = settings.Hotkeys.Pickup.Modifiers;

            // Misc
            param.MiscOfficePresenceIntegrationActive = settings.Misc.OfficePresenceIntegrationActive;

            // Mobile
            param.MobileAvailable = settings.Mobile.Available;

            // Common
            param.Name = settings.Name;

            // Navigationbar
            param.NavigationBarCollapsed = settings.NavigationBar.Collapsed;

            // Setting pages
            param.SettingPageAddressbooksVisible = settings.SettingPages.Addressbooks.Visible;
            // Visibility flags for the client's setting pages, one per page.
            param.SettingPageFaxVisible = settings.SettingPages.Fax.Visible;
            param.SettingPageGeneralVisible = settings.SettingPages.General.Visible;
            param.SettingPageHotkeyVisible = settings.SettingPages.Hotkey.Visible;
            param.SettingPageInstantMessagingVisible = settings.SettingPages.InstantMessaging.Visible;
            param.SettingPageLoggingVisible = settings.SettingPages.Logging.Visible;
            param.SettingPagePresenceVisible = settings.SettingPages.Presence.Visible;
            param.SettingPageSmsVisible = settings.SettingPages.Sms.Visible;
            param.SettingPageTelephonyVisible = settings.SettingPages.Telephony.Visible;
            param.SettingPageVoicemailVisible = settings.SettingPages.Voicemail.Visible;

            // Teamview
            param.TeamviewPanelActive = settings.Teamview.PanelActive;

            // Init health values
            Base.Template.InitTemplateBase(settings.Guid, "Client", param);

            // Check feature
            bool lbFeatureAsVisualInfo = ATInstallation.HasFeature(ATInstallationFeatures.FaxClient);

            // Use setter in order to add infos
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.AddressbooksConnectToNotesDefaultContactsFolder), Base.ResX.Ids_TemplateClientAddressbooksConnectToNotesDefaultContactsFolder, true, string.Empty));
            // Each entry ties a property, named through nameof so that renames stay in sync, to a
            // label. The third argument is false only for DashboardUrl and the four hotkey Key
            // entries, and true for every other entry.
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.AddressbooksConnectToOutlookDefaultContactsFolder), Base.ResX.Ids_TemplateClientAddressbooksConnectToOutlookDefaultContactsFolder, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.AddressbooksPrioritizeLocalAddressbooksHigherThanVDir), Base.ResX.Ids_TemplateClientAddressbooksPrioritizeLocalAddressbooksHigherThanVDir, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.CommanderAutoStart), Base.ResX.Ids_TemplateClientCommanderAutoStart, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.CommanderAutoStartAndQuitWithGroupwareClient), Base.ResX.Ids_TemplateClientCommanderAutoStartAndQuitWithGroupwareClient, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.CommanderAvailable), Base.ResX.Ids_TemplateClientCommanderAvailable, true, string.Empty));
            // BringToFrontOnPhoneCall, ChatBehaviour and ShowToastOnPhoneCall are registered with
            // an empty label string.
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.CommanderBringToFrontOnPhoneCall), string.Empty, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.CommanderChatBehaviour), string.Empty, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.CommanderChatDoNotDisturb), Base.ResX.Ids_TemplateClientCommanderChatDoNotDisturb, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.CommanderReplaceOSPhoneDialer), Base.ResX.Ids_TemplateClientCommanderReplaceOSPhoneDialer, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.CommanderShowToastOnPhoneCall), string.Empty, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.ConversationsPopOut), Base.ResX.Ids_TemplateClientConversationsPopOut, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.DashboardAutoActivateInContactCard), Base.ResX.Ids_TemplateClientDashboardAutoActivateInContactCard, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.DashboardAutoActivateInConversations), Base.ResX.Ids_TemplateClientDashboardAutoActivateInConversations, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.DashboardAvailable), Base.ResX.Ids_TemplateClientDashboardAvailable, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.DashboardShowBeforePickup), Base.ResX.Ids_TemplateClientDashboardShowBeforePickup, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.DashboardUrl), Base.ResX.Ids_TemplateClientDashboardUrl, false, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.HotkeyBringToFrontActive), Base.ResX.Ids_TemplateClientHotkeyBringToFrontActive, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.HotkeyBringToFrontKey), string.Empty, false, string.Empty));
            // Info is registered for separate Alt, Control and Shift properties instead of the
            // combined Modifiers value set above; the same pattern repeats for each hotkey.
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.HotkeyBringToFrontModifierAlt), Base.ResX.Ids_TemplateClientHotkeyModifierAlt, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.HotkeyBringToFrontModifierControl), Base.ResX.Ids_TemplateClientHotkeyModifierControl, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.HotkeyBringToFrontModifierShift), Base.ResX.Ids_TemplateClientHotkeyModifierShift, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.HotkeyDialSearchActive), Base.ResX.Ids_TemplateClientHotkeyDialSearchActive, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.HotkeyDialSearchKey), string.Empty, false, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.HotkeyDialSearchModifierAlt), Base.ResX.Ids_TemplateClientHotkeyModifierAlt, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.HotkeyDialSearchModifierControl), Base.ResX.Ids_TemplateClientHotkeyModifierControl, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.HotkeyDialSearchModifierShift), Base.ResX.Ids_TemplateClientHotkeyModifierShift, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.HotkeyHangupActive), Base.ResX.Ids_TemplateClientHotkeyHangupActive, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.HotkeyHangupKey), string.Empty, false, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.HotkeyHangupModifierAlt), Base.ResX.Ids_TemplateClientHotkeyModifierAlt, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.HotkeyHangupModifierControl), Base.ResX.Ids_TemplateClientHotkeyModifierControl, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.HotkeyHangupModifierShift), Base.ResX.Ids_TemplateClientHotkeyModifierShift, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.HotkeyPickupActive), Base.ResX.Ids_TemplateClientHotkeyPickupActive, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.HotkeyPickupKey), string.Empty, false, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.HotkeyPickupModifierAlt), Base.ResX.Ids_TemplateClientHotkeyModifierAlt, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.HotkeyPickupModifierControl), Base.ResX.Ids_TemplateClientHotkeyModifierControl, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.HotkeyPickupModifierShift), Base.ResX.Ids_TemplateClientHotkeyModifierShift, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.MiscOfficePresenceIntegrationActive), Base.ResX.Ids_TemplateClientMiscOfficePresenceIntegrationActive, true, string.Empty));
            // The only entry with a VisualInfo: LicenseInfo when the installation has the
            // FaxClient feature, otherwise ShowNone.
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.MobileAvailable), Base.ResX.Ids_TemplateClientMobileAvailable, true, string.Empty) { VisualInfo = (lbFeatureAsVisualInfo ? ATVisualServices.EnVisualInfo.LicenseInfo : ATVisualServices.EnVisualInfo.ShowNone) });
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.NavigationBarCollapsed), Base.ResX.Ids_TemplateClientNavigationBarCollapsed, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.SettingPageAddressbooksVisible), Base.ResX.Ids_TemplateClientSettingPageAddressbooksVisible, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.SettingPageFaxVisible), Base.ResX.Ids_TemplateClientSettingPageFaxVisible, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.SettingPageGeneralVisible), Base.ResX.Ids_TemplateClientSettingPageGeneralVisible, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.SettingPageHotkeyVisible), Base.ResX.Ids_TemplateClientSettingPageHotkeyVisible, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.SettingPageInstantMessagingVisible), Base.ResX.Ids_TemplateClientSettingPageInstantMessagingVisible, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.SettingPageLoggingVisible), Base.ResX.Ids_TemplateClientSettingPageLoggingVisible, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.SettingPagePresenceVisible), Base.ResX.Ids_TemplateClientSettingPagePresenceVisible, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.SettingPageSmsVisible), Base.ResX.Ids_TemplateClientSettingPageSmsVisible, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.SettingPageTelephonyVisible), Base.ResX.Ids_TemplateClientSettingPageTelephonyVisible, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.SettingPageVoicemailVisible), Base.ResX.Ids_TemplateClientSettingPageVoicemailVisible, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(param.TeamviewPanelActive), Base.ResX.Ids_TemplateClientTeamviewPanelActive, true, string.Empty));
        }

        /// <summary>
        /// Validates the edited hotkeys, then copies the model back into the settings. Every
        /// validation throw happens before the first write, so a rejected model changes nothing,
        /// not even the extended settings.
        /// </summary>
        protected void InitSettingsFromParam(CFGTemplateClient param, ClientConfigSettings settings)
        {
            // Check missing keys and duplicates
            if (param.HotkeyBringToFrontActive && param.HotkeyBringToFrontKey == Key.None ||
                param.HotkeyDialSearchActive && param.HotkeyDialSearchKey == Key.None ||
                param.HotkeyHangupActive && param.HotkeyHangupKey == Key.None ||
                param.HotkeyPickupActive && param.HotkeyPickupKey == Key.None)
            {
                // An active hotkey without a key is rejected; an inactive one may keep Key.None.
                throw new System.Exception(Base.ResX.Ids_TemplateClientHotkeyMissing);
            }
            // Duplicate check on one pair of hotkeys: inactive entries are dropped, and the rest
            // are grouped by modifier text plus key. For example, if both are active with Control
            // and F5, both map to "ControlF5", the group count is 2 and the save is rejected. Only
            // pairs that include BringToFront are compared, here and in the two checks below.
            if (new Tuple<bool, ModifierKeys, Key>[] { new Tuple<bool, ModifierKeys, Key>(param.HotkeyBringToFrontActive, param.HotkeyBringToFrontModifiers, param.HotkeyBringToFrontKey), new Tuple<bool, ModifierKeys, Key>(param.HotkeyDialSearchActive, param.HotkeyDialSearchModifiers, param.HotkeyDialSearchKey) }
                                                       .Where(i => i.Item1).GroupBy(i => i.Item2.ToString() + i.Item3).Where(i => i.Count() > 1).Count() > 0)
            {
                throw new System.Exception(Base.ResX.Ids_TemplateClientHotkeyDuplicates);
            }
            if (new Tuple<bool, ModifierKeys, Key>[] { new Tuple<bool, ModifierKeys, Key>(param.HotkeyBringToFrontActive, param.HotkeyBringToFrontModifiers, param.HotkeyBringToFrontKey), new Tuple<bool, ModifierKeys, Key>(param.HotkeyHangupActive, param.HotkeyHangupModifiers, param.HotkeyHangupKey) }
                                                       .Where(i => i.Item1).GroupBy(i => i.Item2.ToString() + i.Item3).Where(i => i.Count() > 1).Count() > 0)
            {
                // Same check for BringToFront against Hangup.
                throw new System.Exception(Base.ResX.Ids_TemplateClientHotkeyDuplicates);
            }
            if (new Tuple<bool, ModifierKeys, Key>[] { new Tuple<bool, ModifierKeys, Key>(param.HotkeyBringToFrontActive, param.HotkeyBringToFrontModifiers, param.HotkeyBringToFrontKey), new Tuple<bool, ModifierKeys, Key>(param.HotkeyPickupActive, param.HotkeyPickupModifiers, param.HotkeyPickupKey) }
                                                       .Where(i => i.Item1).GroupBy(i => i.Item2.ToString() + i.Item3).Where(i => i.Count() > 1).Count() > 0)
            {
                // Same check for BringToFront against Pickup.
                throw new System.Exception(Base.ResX.Ids_TemplateClientHotkeyDuplicates);
            }

            // Finish changes of extended settings
            param.ExtendedSettings.AcceptChanges();

            // Addressbooks
            settings.Addressbooks.ConnectToNotesDefaultContactsFolder = param.AddressbooksConnectToNotesDefaultContactsFolder;
            // From here on, plain copies that mirror InitParamFromSettings field by field.
            settings.Addressbooks.ConnectToOutlookDefaultContactsFolder = param.AddressbooksConnectToOutlookDefaultContactsFolder;
            settings.Addressbooks.PrioritizeLocalAddressbooksHigherThanVDir = param.AddressbooksPrioritizeLocalAddressbooksHigherThanVDir;

            // Commander
            settings.Commander.AutoStart = param.CommanderAutoStart;
            settings.Commander.AutoStartAndQuitWithGroupwareClient = param.CommanderAutoStartAndQuitWithGroupwareClient;
            settings.Commander.Available = param.CommanderAvailable;
            settings.Commander.BringToFrontOnPhoneCall = param.CommanderBringToFrontOnPhoneCall;
            // Rejoins the split chat behaviour: the selection is stored and the DoNotDisturb bit
            // is ORed in when the checkbox is set, so selection 2 with the flag becomes 2 |
            // DoNotDisturb.
            settings.Commander.ChatBehaviour = param.CommanderChatBehaviour;
            if (param.CommanderChatDoNotDisturb)
            {
                settings.Commander.ChatBehaviour = settings.Commander.ChatBehaviour | (int)ATChatBehaviourEnum.DoNotDisturb;
            }
            settings.Commander.ReplaceOSPhoneDialer = param.CommanderReplaceOSPhoneDialer;
            settings.Commander.ShowToastOnPhoneCall = param.CommanderShowToastOnPhoneCall;

            // Converstions
            settings.Conversations.PopOut = param.ConversationsPopOut;

            // Dashboard
            settings.Dashboard.AutoActivateInContactCard = param.DashboardAutoActivateInContactCard;
            settings.Dashboard.AutoActivateInConversations = param.DashboardAutoActivateInConversations;
            settings.Dashboard.Available = param.DashboardAvailable;
            settings.Dashboard.ShowBeforePickup = param.DashboardShowBeforePickup;
            settings.Dashboard.Url = param.DashboardUrl;

            // Common
            settings.Description = param.Description;
            // The container GUID is written back, while the settings' own Guid is left unchanged.
            settings.GuidTemplateContainer = param.GuidTemplateContainer;

            // Hotkeys
            settings.Hotkeys.BringToFront.Active = param.HotkeyBringToFrontActive;
            // Hotkeys are written only after the checks above have passed, so stored key
            // combinations have passed both the missing-key and duplicate checks.
            settings.Hotkeys.BringToFront.Key = param.HotkeyBringToFrontKey;
            settings.Hotkeys.BringToFront.Modifiers = param.HotkeyBringToFrontModifiers;
            settings.Hotkeys.DialSearch.Active = param.HotkeyDialSearchActive;
            settings.Hotkeys.DialSearch.Key = param.HotkeyDialSearchKey;
            settings.Hotkeys.DialSearch.Modifiers = param.HotkeyDialSearchModifiers;
            settings.Hotkeys.Hangup.Active = param.HotkeyHangupActive;
            settings.Hotkeys.Hangup.Key = param.HotkeyHangupKey;
            settings.Hotkeys.Hangup.Modifiers = param.HotkeyHangupModifiers;
            settings.Hotkeys.Pickup.Active = param.HotkeyPickupActive;
            settings.Hotkeys.Pickup.Key = param.HotkeyPickupKey;
            settings.Hotkeys.Pickup.Modifiers = param.HotkeyPickupModifiers;

            // Misc
            settings.Misc.ExtendedSettings = param.ExtendedSettings;
            // The extended settings object, already finalized with AcceptChanges after validation,
            // is assigned back alongside this flag.
            settings.Misc.OfficePresenceIntegrationActive = param.MiscOfficePresenceIntegrationActive;

            // Mobile
            settings.Mobile.Available = param.MobileAvailable;

            // Common
            settings.Name = param.Name;

            // NavigationBar
            settings.NavigationBar.Collapsed = param.NavigationBarCollapsed;

            // Setting pages
            settings.SettingPages.Addressbooks.Visible = param.SettingPageAddressbooksVisible;
            // Page visibility flags are copied back unchanged; there is no rule that at least one
            // page stays visible.
            settings.SettingPages.Fax.Visible = param.SettingPageFaxVisible;
            settings.SettingPages.General.Visible = param.SettingPageGeneralVisible;
            settings.SettingPages.Hotkey.Visible = param.SettingPageHotkeyVisible;
            settings.SettingPages.InstantMessaging.Visible = param.SettingPageInstantMessagingVisible;
            settings.SettingPages.Logging.Visible = param.SettingPageLoggingVisible;
            settings.SettingPages.Presence.Visible = param.SettingPagePresenceVisible;
            settings.SettingPages.Sms.Visible = param.SettingPageSmsVisible;
            settings.SettingPages.Telephony.Visible = param.SettingPageTelephonyVisible;
            settings.SettingPages.Voicemail.Visible = param.SettingPageVoicemailVisible;

            // Teamview
            settings.Teamview.PanelActive = param.TeamviewPanelActive;
        }
    }
}
