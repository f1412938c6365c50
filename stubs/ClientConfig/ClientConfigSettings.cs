// Stand-in for the Atlas server: the client settings of a template (address books, commander,
// dashboard, hotkeys, setting pages, ...).
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Input;
using CALBEREL.Atlas.Settings;

namespace CALBEREL.Atlas.ClientConfig
{
    [Serializable]
    public class ClientConfigSettings : ATUserSettings
    {
        public const string TemplateCategoryClient = "Client";

        /// <summary>The keys a hotkey may use, with their names.</summary>
        public static Dictionary<Key, string> AvailableHotkeys
        {
            get
            {
                var keys = new Dictionary<Key, string>();
                for (Key key = Key.F1; key <= Key.F12; key++)
                {
                    keys.Add(key, key.ToString());
                }

                keys.Add(Key.Insert, "Insert");
                keys.Add(Key.Home, "Home");
                keys.Add(Key.End, "End");
                keys.Add(Key.PageUp, "Page Up");
                keys.Add(Key.PageDown, "Page Down");
                keys.Add(Key.Pause, "Pause");
                keys.Add(Key.Scroll, "Scroll Lock");
                return keys;
            }
        }

        public ClientConfigSettings(ATGuid a_guid)
            : base(a_guid)
        {
        }

        public override string TemplateCategory => TemplateCategoryClient;

        public AddressbooksSettings Addressbooks { get; } = new AddressbooksSettings();

        public CommanderSettings Commander { get; } = new CommanderSettings();

        public ConversationsSettings Conversations { get; } = new ConversationsSettings();

        public DashboardSettings Dashboard { get; } = new DashboardSettings();

        public HotkeysSettings Hotkeys { get; } = new HotkeysSettings();

        public MiscSettings Misc { get; } = new MiscSettings();

        public MobileSettings Mobile { get; } = new MobileSettings();

        public NavigationBarSettings NavigationBar { get; } = new NavigationBarSettings();

        public SettingPagesSettings SettingPages { get; } = new SettingPagesSettings();

        public TeamviewSettings Teamview { get; } = new TeamviewSettings();

        #region Parts

        [Serializable]
        public class AddressbooksSettings
        {
            public bool ConnectToNotesDefaultContactsFolder { get; set; }

            public bool ConnectToOutlookDefaultContactsFolder { get; set; } = true;

            public bool PrioritizeLocalAddressbooksHigherThanVDir { get; set; }
        }

        [Serializable]
        public class CommanderSettings
        {
            public bool AutoStart { get; set; } = true;

            public bool AutoStartAndQuitWithGroupwareClient { get; set; }

            public bool Available { get; set; } = true;

            public bool BringToFrontOnPhoneCall { get; set; } = true;

            /// <summary>An ATChatBehaviourEnum value, "do not disturb" or-ed in.</summary>
            public int ChatBehaviour { get; set; } = (int)ATChatBehaviourEnum.GlobalChatIsAlwaysAvailable;

            public bool ReplaceOSPhoneDialer { get; set; }

            public bool ShowToastOnPhoneCall { get; set; } = true;
        }

        [Serializable]
        public class ConversationsSettings
        {
            public bool PopOut { get; set; }
        }

        [Serializable]
        public class DashboardSettings
        {
            public bool AutoActivateInContactCard { get; set; }

            public bool AutoActivateInConversations { get; set; }

            public bool Available { get; set; }

            public bool ShowBeforePickup { get; set; }

            public string Url { get; set; } = string.Empty;
        }

        [Serializable]
        public class HotkeySettings
        {
            public bool Active { get; set; }

            public Key Key { get; set; } = Key.None;

            public ModifierKeys Modifiers { get; set; } = ModifierKeys.None;
        }

        [Serializable]
        public class HotkeysSettings
        {
            public HotkeySettings BringToFront { get; } = new HotkeySettings();

            public HotkeySettings DialSearch { get; } = new HotkeySettings();

            public HotkeySettings Hangup { get; } = new HotkeySettings();

            public HotkeySettings Pickup { get; } = new HotkeySettings();
        }

        [Serializable]
        public class MiscSettings
        {
            /// <summary>Further client settings, one row (Name, Value) each.</summary>
            public DataTable ExtendedSettings { get; set; } = NewExtendedSettings();

            public bool OfficePresenceIntegrationActive { get; set; }

            private static DataTable NewExtendedSettings()
            {
                var table = new DataTable("ExtendedSettings");
                table.Columns.Add("Name", typeof(string));
                table.Columns.Add("Value", typeof(string));
                table.PrimaryKey = new[] { table.Columns["Name"] };
                return table;
            }
        }

        [Serializable]
        public class MobileSettings
        {
            public bool Available { get; set; } = true;
        }

        [Serializable]
        public class NavigationBarSettings
        {
            public bool Collapsed { get; set; }
        }

        [Serializable]
        public class SettingPageSettings
        {
            public bool Visible { get; set; } = true;
        }

        [Serializable]
        public class SettingPagesSettings
        {
            public SettingPageSettings Addressbooks { get; } = new SettingPageSettings();

            public SettingPageSettings Fax { get; } = new SettingPageSettings();

            public SettingPageSettings General { get; } = new SettingPageSettings();

            public SettingPageSettings Hotkey { get; } = new SettingPageSettings();

            public SettingPageSettings InstantMessaging { get; } = new SettingPageSettings();

            public SettingPageSettings Logging { get; } = new SettingPageSettings();

            public SettingPageSettings Presence { get; } = new SettingPageSettings();

            public SettingPageSettings Sms { get; } = new SettingPageSettings();

            public SettingPageSettings Telephony { get; } = new SettingPageSettings();

            public SettingPageSettings Voicemail { get; } = new SettingPageSettings();
        }

        [Serializable]
        public class TeamviewSettings
        {
            public bool PanelActive { get; set; } = true;
        }

        #endregion
    }
}
