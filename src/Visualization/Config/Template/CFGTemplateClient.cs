/*
 * Holds the client part of a template as a flat set of properties, one per setting, grouped into
 * address books, Commander, conversations and dashboard, hotkeys, miscellaneous and setting pages.
 * The constructor takes the lists the client offers for a chat behaviour and for a hotkey key, and
 * these cannot be replaced afterwards. Each of the four hotkeys is stored as an active flag, a key
 * and a ModifierKeys mask. Three bool properties per hotkey read and write single bits of that
 * mask, so an Alt, Control or Shift check box edits the same value the mask holds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Input;

namespace CALBEREL.Atlas.Visualization.Config.Template
{
    /// <summary>
    /// Parameters of the template part client (address books, Commander, dashboard, hotkeys, settings pages, ...)
    /// </summary>
    [Serializable]
    public class CFGTemplateClient : CFGTemplateBase
    {
        #region constructors

        /// <param name="a_availableChatBehaviours">Selectable chat behaviour (value, display name)</param>
        /// <param name="a_availableHotkeys">Keys a hotkey can use (key, display name)</param>
        public CFGTemplateClient(List<DictionaryEntry> a_availableChatBehaviours, Dictionary<Key, string> a_availableHotkeys)
        {
            // A null list becomes an empty one, so code that fills a selection from
            // AvailableChatBehaviours does not have to check for null.
            AvailableChatBehaviours = a_availableChatBehaviours ?? new List<DictionaryEntry>();
            // Same for the hotkey keys: the property is not null after construction, though the
            // dictionary may be empty.
            AvailableHotkeys = a_availableHotkeys ?? new Dictionary<Key, string>();
        }

        #endregion constructors

        #region public attributes

        /// <summary>
        /// Each entry's key is the value and its value the display name, as the constructor
        /// documents. Only the constructor sets the list, but its contents stay mutable.
        /// </summary>
        public List<DictionaryEntry> AvailableChatBehaviours { get; private set; }

        /// <summary>
        /// Maps each key a hotkey may use to its display name. Nothing in this class checks the
        /// Hotkey*Key properties against it.
        /// </summary>
        public Dictionary<Key, string> AvailableHotkeys { get; private set; }

        #region Addressbooks

        public bool AddressbooksConnectToNotesDefaultContactsFolder { get; set; }

        public bool AddressbooksConnectToOutlookDefaultContactsFolder { get; set; }

        public bool AddressbooksPrioritizeLocalAddressbooksHigherThanVDir { get; set; }

        #endregion Addressbooks

        #region Commander

        /// <summary>
        /// The two auto-start flags are independent values, and nothing here keeps them from both
        /// being true.
        /// </summary>
        public bool CommanderAutoStart { get; set; }

        public bool CommanderAutoStartAndQuitWithGroupwareClient { get; set; }

        public bool CommanderAvailable { get; set; }

        public bool CommanderBringToFrontOnPhoneCall { get; set; }

        /// <summary>
        /// Chat behaviour (ATChatBehaviourEnum without "Do not disturb")
        /// </summary>
        public int CommanderChatBehaviour { get; set; }

        /// <summary>
        /// Do not disturb is kept as its own flag, apart from CommanderChatBehaviour, so the two
        /// are set independently.
        /// </summary>
        public bool CommanderChatDoNotDisturb { get; set; }

        public bool CommanderReplaceOSPhoneDialer { get; set; }

        public bool CommanderShowToastOnPhoneCall { get; set; }

        #endregion Commander

        #region Conversations and dashboard

        public bool ConversationsPopOut { get; set; }

        public bool DashboardAutoActivateInContactCard { get; set; }

        public bool DashboardAutoActivateInConversations { get; set; }

        public bool DashboardAvailable { get; set; }

        public bool DashboardShowBeforePickup { get; set; }

        /// <summary>
        /// Has no initializer, so it is null until set, unlike the Name and Description strings of
        /// the base class.
        /// </summary>
        public string DashboardUrl { get; set; }

        /// <summary>
        /// The server's dashboard URL if the template sets none
        /// </summary>
        public string DashboardUrlDefault { get; set; }

        #endregion Conversations and dashboard

        #region Hotkeys

        /// <summary>
        /// A hotkey is three values: whether it is active, the key and the modifier mask. Each
        /// hotkey starts inactive with Key.None and no modifiers.
        /// </summary>
        public bool HotkeyBringToFrontActive { get; set; }

        public Key HotkeyBringToFrontKey { get; set; } = Key.None;

        /// <summary>
        /// Combined ModifierKeys flags. The three bool properties below are views of this single
        /// value, so assigning the mask directly also changes what they report.
        /// </summary>
        public ModifierKeys HotkeyBringToFrontModifiers { get; set; } = ModifierKeys.None;

        public bool HotkeyBringToFrontModifierAlt
        {
            // True whenever the Alt bit is set, whatever the other bits are: for Control|Alt the
            // result is still true.
            get { return (HotkeyBringToFrontModifiers & ModifierKeys.Alt) != 0; }
            // Setting true ORs the bit in, and setting false ANDs with its complement, so the
            // other bits stay as they are. Example: from Control, setting Alt true gives
            // Control|Alt, and setting it false again gives Control. Setting the same value twice
            // changes nothing.
            set { HotkeyBringToFrontModifiers = value ? HotkeyBringToFrontModifiers | ModifierKeys.Alt : HotkeyBringToFrontModifiers & ~ModifierKeys.Alt; }
        }

        public bool HotkeyBringToFrontModifierControl
        {
            get { return (HotkeyBringToFrontModifiers & ModifierKeys.Control) != 0; }
            set { HotkeyBringToFrontModifiers = value ? HotkeyBringToFrontModifiers | ModifierKeys.Control : HotkeyBringToFrontModifiers & ~ModifierKeys.Control; }
        }

        public bool HotkeyBringToFrontModifierShift
        {
            get { return (HotkeyBringToFrontModifiers & ModifierKeys.Shift) != 0; }
            set { HotkeyBringToFrontModifiers = value ? HotkeyBringToFrontModifiers | ModifierKeys.Shift : HotkeyBringToFrontModifiers & ~ModifierKeys.Shift; }
        }

        /// <summary>
        /// The dial search, hangup and pickup hotkeys repeat the bring-to-front pattern, each with
        /// its own mask, so a change to the bit logic has to be made in all four places.
        /// </summary>
        public bool HotkeyDialSearchActive { get; set; }

        public Key HotkeyDialSearchKey { get; set; } = Key.None;

        public ModifierKeys HotkeyDialSearchModifiers { get; set; } = ModifierKeys.None;

        public bool HotkeyDialSearchModifierAlt
        {
            get { return (HotkeyDialSearchModifiers & ModifierKeys.Alt) != 0; }
            set { HotkeyDialSearchModifiers = value ? HotkeyDialSearchModifiers | ModifierKeys.Alt : HotkeyDialSearchModifiers & ~ModifierKeys.Alt; }
        }

        public bool HotkeyDialSearchModifierControl
        {
            get { return (HotkeyDialSearchModifiers & ModifierKeys.Control) != 0; }
            set { HotkeyDialSearchModifiers = value ? HotkeyDialSearchModifiers | ModifierKeys.Control : HotkeyDialSearchModifiers & ~ModifierKeys.Control; }
        }

        public bool HotkeyDialSearchModifierShift
        {
            get { return (HotkeyDialSearchModifiers & ModifierKeys.Shift) != 0; }
            set { HotkeyDialSearchModifiers = value ? HotkeyDialSearchModifiers | ModifierKeys.Shift : HotkeyDialSearchModifiers & ~ModifierKeys.Shift; }
        }

        public bool HotkeyHangupActive { get; set; }

        public Key HotkeyHangupKey { get; set; } = Key.None;

        public ModifierKeys HotkeyHangupModifiers { get; set; } = ModifierKeys.None;

        public bool HotkeyHangupModifierAlt
        {
            get { return (HotkeyHangupModifiers & ModifierKeys.Alt) != 0; }
            set { HotkeyHangupModifiers = value ? HotkeyHangupModifiers | ModifierKeys.Alt : HotkeyHangupModifiers & ~ModifierKeys.Alt; }
        }

        public bool HotkeyHangupModifierControl
        {
            get { return (HotkeyHangupModifiers & ModifierKeys.Control) != 0; }
            set { HotkeyHangupModifiers = value ? HotkeyHangupModifiers | ModifierKeys.Control : HotkeyHangupModifiers & ~ModifierKeys.Control; }
        }

        public bool HotkeyHangupModifierShift
        {
            get { return (HotkeyHangupModifiers & ModifierKeys.Shift) != 0; }
            set { HotkeyHangupModifiers = value ? HotkeyHangupModifiers | ModifierKeys.Shift : HotkeyHangupModifiers & ~ModifierKeys.Shift; }
        }

        public bool HotkeyPickupActive { get; set; }

        public Key HotkeyPickupKey { get; set; } = Key.None;

        public ModifierKeys HotkeyPickupModifiers { get; set; } = ModifierKeys.None;

        public bool HotkeyPickupModifierAlt
        {
            get { return (HotkeyPickupModifiers & ModifierKeys.Alt) != 0; }
            set { HotkeyPickupModifiers = value ? HotkeyPickupModifiers | ModifierKeys.Alt : HotkeyPickupModifiers & ~ModifierKeys.Alt; }
        }

        public bool HotkeyPickupModifierControl
        {
            get { return (HotkeyPickupModifiers & ModifierKeys.Control) != 0; }
            set { HotkeyPickupModifiers = value ? HotkeyPickupModifiers | ModifierKeys.Control : HotkeyPickupModifiers & ~ModifierKeys.Control; }
        }

        public bool HotkeyPickupModifierShift
        {
            get { return (HotkeyPickupModifiers & ModifierKeys.Shift) != 0; }
            set { HotkeyPickupModifiers = value ? HotkeyPickupModifiers | ModifierKeys.Shift : HotkeyPickupModifiers & ~ModifierKeys.Shift; }
        }

        #endregion Hotkeys

        #region Miscellaneous

        /// <summary>
        /// Further client settings, name and value per row
        /// </summary>
        public DataTable ExtendedSettings { get; set; }

        public bool MiscOfficePresenceIntegrationActive { get; set; }

        public bool MobileAvailable { get; set; }

        public bool NavigationBarCollapsed { get; set; }

        #endregion Miscellaneous

        #region Setting pages

        /// <summary>
        /// One visibility flag per settings page. No page flag is linked to a feature flag here:
        /// setting SettingPageHotkeyVisible to false leaves the Hotkey*Active values unchanged.
        /// </summary>
        public bool SettingPageAddressbooksVisible { get; set; }

        public bool SettingPageFaxVisible { get; set; }

        public bool SettingPageGeneralVisible { get; set; }

        public bool SettingPageHotkeyVisible { get; set; }

        public bool SettingPageInstantMessagingVisible { get; set; }

        public bool SettingPageLoggingVisible { get; set; }

        public bool SettingPagePresenceVisible { get; set; }

        public bool SettingPageSmsVisible { get; set; }

        public bool SettingPageTelephonyVisible { get; set; }

        public bool SettingPageVoicemailVisible { get; set; }

        #endregion Setting pages

        public bool TeamviewPanelActive { get; set; }

        #endregion public attributes
    }
}
