// Stand-in for the Atlas server: the mobile-control (MXP) settings of a template.
using System;
using CALBEREL.Atlas.Settings;

namespace CALBEREL.Atlas.Telephony.Config
{
    [Serializable]
    public class ATTSettingsMXP : ATUserSettings
    {
        public const string TemplateCategoryMobileControl = "MobileControl";

        public ATTSettingsMXP(ATGuid a_guid)
            : base(a_guid)
        {
        }

        public override string TemplateCategory => TemplateCategoryMobileControl;

        /// <summary>The two-letter code of the client's language; empty for the device's language.</summary>
        public string ClientLanguage { get; set; } = string.Empty;

        /// <summary>Seconds between keep-alives in the mobile network.</summary>
        public int KeepAliveUMTS { get; set; } = 300;

        /// <summary>Seconds between keep-alives in a WLAN.</summary>
        public int KeepAliveWLAN { get; set; } = 120;

        /// <summary>Seconds the popup waits.</summary>
        public int PopupDelay { get; set; }

        public ATTMXPPopupMode PopupMode { get; set; } = ATTMXPPopupMode.AllInternal | ATTMXPPopupMode.AllExternal;

        public ATTMXPJournalSync JournalSync { get; set; } = ATTMXPJournalSync.None;

        public string UCWebSmartphoneURL { get; set; } = string.Empty;

        protected internal override void Validate()
        {
            KeepAliveUMTS = Math.Max(30, KeepAliveUMTS);
            KeepAliveWLAN = Math.Max(30, KeepAliveWLAN);
            PopupDelay = Math.Max(0, PopupDelay);
        }
    }
}
