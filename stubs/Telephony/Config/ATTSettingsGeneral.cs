// Stand-in for the Atlas server: the telephony settings of a template (AnyDevice, conferencing,
// softphone, notifications, journal, TURN server).
using System;
using CALBEREL.Atlas.Settings;

namespace CALBEREL.Atlas.Telephony.Config
{
    [Serializable]
    public class ATTSettingsGeneral : ATUserSettings
    {
        public const string TemplateCategoryTelephony = "Telephony";

        public ATTSettingsGeneral(ATGuid a_guid)
            : base(a_guid)
        {
        }

        public override string TemplateCategory => TemplateCategoryTelephony;

        public bool AnyDeviceEnabled { get; set; }

        public bool AnyDeviceAllowHomeOfficeNumber { get; set; }

        public bool AnyDeviceAllowMobileTelephoneNumber { get; set; }

        public bool AnyDeviceAllowTelephoneNumber { get; set; }

        public bool AnyDeviceAllowUserDefinedNumber { get; set; }

        /// <summary>Days after which journal entries are archived.</summary>
        public int ArchiveJournalInterval { get; set; } = 90;

        public bool ConferencingEnabled { get; set; }

        /// <summary>The GUID of the FreeSwitch gateway conferences run on; empty for none.</summary>
        public string ConferencingSIPGateway { get; set; } = string.Empty;

        /// <summary>The dial-in numbers the template sets instead of the gateway's, as JSON (language, number).</summary>
        public string ConferencingDialInOverrides { get; set; } = string.Empty;

        public bool NotificationEMail { get; set; }

        public bool NotificationDeactivatedForInternalCalls { get; set; }

        public bool NotificationDeactivatedForPickedUpCalls { get; set; }

        public bool SoftphoneEnabled { get; set; }

        public bool SoftphoneMobileEnabled { get; set; }

        public bool ShowSoftphoneMobileInAdminUi { get; set; }

        /// <summary>The GUID of the TURN server; empty for none.</summary>
        public string TurnServer { get; set; } = string.Empty;

        public bool TurnServerEnabled { get; set; }

        protected internal override void Validate()
        {
            ArchiveJournalInterval = Math.Max(0, ArchiveJournalInterval);
        }
    }
}
