// Stand-in for the Atlas server: the presence configuration manager's template part. It holds the
// presence module's appointment states; the presence templates are kept by the template manager
// (category "Presence").
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.ATUtility;
using CALBEREL.Atlas.Template;
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.UserPresence
{
    public partial class AUPConfigManager
    {
        /// <summary>
        /// The eight fixed appointment states are built once, on the first read of
        /// AppointmentStates, each with English and German names and its index doubling as its icon
        /// id. CreateTemplate copies those states into a new presence template and adds one active
        /// profile for each of the seven standard-icon states, with Available as the default,
        /// forwarding disabled and an empty team text. It points the automatic calendar, away,
        /// signed-off and signed-on profiles at Meeting, Away, Offline and Available. Templates are
        /// stored and queried through the template manager under "Presence". A GUID with no stored
        /// data, but with a template record or config group, gets a freshly built default template
        /// that carries that GUID.
        /// </summary>
        public const string TemplateCategoryPresence = "Presence";

        public static readonly ATGuid StatusAvailableGuid = new ATGuid("00000000-0000-0000-0005-000000000001");
        public static readonly ATGuid StatusBusyGuid = new ATGuid("00000000-0000-0000-0005-000000000002");
        public static readonly ATGuid StatusDoNotDisturbGuid = new ATGuid("00000000-0000-0000-0005-000000000003");
        public static readonly ATGuid StatusAwayGuid = new ATGuid("00000000-0000-0000-0005-000000000004");
        public static readonly ATGuid StatusMeetingGuid = new ATGuid("00000000-0000-0000-0005-000000000005");
        public static readonly ATGuid StatusOutOfOfficeGuid = new ATGuid("00000000-0000-0000-0005-000000000006");
        public static readonly ATGuid StatusOfflineGuid = new ATGuid("00000000-0000-0000-0005-000000000007");
        public static readonly ATGuid StatusTeamsCallGuid = new ATGuid("00000000-0000-0000-0005-000000000008");

        private const AUPAppointmentStatusFlags UserStatus = AUPAppointmentStatusFlags.PublicStatus | AUPAppointmentStatusFlags.ActiveStatus;
        private const AUPAppointmentStatusFlags CalendarStatus = AUPAppointmentStatusFlags.AppointmentStatus | AUPAppointmentStatusFlags.CalendarStatus;

        private AUPAppointmentStatusCollection m_appointmentStates;

        /// <summary>The presence module's appointment states.</summary>
        public AUPAppointmentStatusCollection AppointmentStates
        {
            get { return m_appointmentStates ?? (m_appointmentStates = CreateAppointmentStates()); }
        }

        private static AUPAppointmentStatusCollection CreateAppointmentStates() => new AUPAppointmentStatusCollection
        {
            NewStatus(StatusAvailableGuid, 1, UserStatus | AUPAppointmentStatusFlags.Evaluate, AUPStatusIcon.Standard, "Available", "Verfügbar"),
            NewStatus(StatusBusyGuid, 2, UserStatus | AUPAppointmentStatusFlags.Evaluate, AUPStatusIcon.Standard, "Busy", "Beschäftigt"),
            NewStatus(StatusDoNotDisturbGuid, 3, UserStatus, AUPStatusIcon.Standard, "Do not disturb", "Nicht stören"),
            NewStatus(StatusAwayGuid, 4, UserStatus | AUPAppointmentStatusFlags.Evaluate, AUPStatusIcon.Standard, "Away", "Abwesend"),
            NewStatus(StatusMeetingGuid, 5, CalendarStatus | AUPAppointmentStatusFlags.Evaluate, AUPStatusIcon.Standard, "In a meeting", "In einer Besprechung"),
            NewStatus(StatusOutOfOfficeGuid, 6, CalendarStatus, AUPStatusIcon.Standard, "Out of office", "Außer Haus"),
            NewStatus(StatusOfflineGuid, 7, AUPAppointmentStatusFlags.PublicStatus, AUPStatusIcon.Standard, "Offline", "Offline"),
            NewStatus(StatusTeamsCallGuid, 8, AUPAppointmentStatusFlags.Evaluate, AUPStatusIcon.Teams, "In a Teams call", "Im Teams-Anruf"),
        };

        public AUPUserPresenceTemplateSerial CreateTemplate()
        {
            var template = new AUPUserPresenceTemplateSerial { Guid = ATGuid.NewGuid() };
            template.AppointmentStatusList.AddRange(ATSerialCopy.Copy(AppointmentStates));
            template.DefaultsStatusTextList.AddRange(new[] { "In a meeting", "At lunch", "Working from home", "On a business trip" });

            var patterns = new Dictionary<ATGuid, AUPAppointmentPattern>();
            foreach (AUPAppointmentStatus status in AppointmentStates.Where(s => s.Icon == AUPStatusIcon.Standard))
            {
                var pattern = new AUPAppointmentPattern(ATGuid.NewGuid())
                {
                    Name = status.GetName("en"),
                    Active = true,
                    Default = status.StatusGuid == StatusAvailableGuid,
                    StatusGuid = status.StatusGuid,
                };
                pattern.SetData(new AUPCallForwarding { Enabled = false, ForwardingType = "no_change" });
                pattern.SetData(new AUPTeamStatusText { Enabled = true, Value = string.Empty });
                template.AdminPatterns.Add(pattern);
                patterns[status.StatusGuid] = pattern;
            }

            var userConfig = new AUPUserConfig(AUPVersion.Version1, AUPUserConfigData.None)
            {
                GroupWareAutoEnabled = true,
                GroupWareDefaultPattern = patterns[StatusMeetingGuid].AppointmentPatternGuid,
                GroupWareFlags = AUPGroupWareFlags.None,
                GroupWareSyncDays = 7,
                GroupWareSyncMethodeByServer = true,
                GroupWareLocalSyncType = AUPGroupWareLocalSyncType.Outlook,
                AwayAutoEnabled = true,
                AwayAutoMinutes = 15,
                AwayDefaultPattern = patterns[StatusAwayGuid].AppointmentPatternGuid,
                SignedOffAutoEnabled = true,
                SignedOffDefaultPattern = patterns[StatusOfflineGuid].AppointmentPatternGuid,
                SignedOnAutoEnabled = true,
                SignedOnDefaultPattern = patterns[StatusAvailableGuid].AppointmentPatternGuid,
            };
            template.SetUserConfig(userConfig, AUPUserConfigData.None);

            return template;
        }

        public ArrayList QueryTemplates(AUPTemplateQueryParam a_queryParam, string a_value)
        {
            var result = new ArrayList();
            if (string.IsNullOrEmpty(a_value))
            {
                foreach (ATTemplate record in ATTemplateManager.Instance.TemplateQuery(TemplateCategoryPresence))
                {
                    AUPUserPresenceTemplateSerial stored = ATTemplateManager.Instance.TemplateGetData<AUPUserPresenceTemplateSerial>(record.Guid);
                    if (stored != null)
                    {
                        result.Add(stored);
                    }
                }

                return result;
            }

            if (!ATGuid.IsValidGuid(a_value))
            {
                return result;
            }

            var guid = new ATGuid(a_value);
            AUPUserPresenceTemplateSerial template = ATTemplateManager.Instance.TemplateGetData<AUPUserPresenceTemplateSerial>(guid);
            if (template == null)
            {
                // A template of a config group that holds no presence settings yet has the default ones
                ATTemplate templateRecord = ATTemplateManager.Instance.TemplateGet(guid);
                if (templateRecord == null && ATUserManager.Instance.ConfigGroupQueryByTemplate(guid) == null)
                {
                    return result;
                }

                template = CreateTemplate();
                template.Guid = guid;
                if (templateRecord != null)
                {
                    template.Name = templateRecord.Name;
                    template.Description = templateRecord.Description;
                    template.GuidTemplateContainer = templateRecord.GuidTemplateContainer;
                }
            }

            result.Add(template);
            return result;
        }

        public void SaveTemplate(AUPUserPresenceTemplateSerial a_template)
        {
            ATTemplateManager.Instance.TemplateSaveData(a_template.Guid, a_template.Name, a_template.Description, TemplateCategoryPresence, a_template.GuidTemplateContainer, a_template);
        }

        public void DeleteTemplate(ATGuid a_templateGuid)
        {
            ATTemplateManager.Instance.TemplateDelete(a_templateGuid);
        }

        private static AUPAppointmentStatus NewStatus(ATGuid a_guid, int a_index, AUPAppointmentStatusFlags a_flags, AUPStatusIcon a_icon, string a_english, string a_german)
        {
            return new AUPAppointmentStatus(a_guid, a_index, a_index, a_flags, a_icon, new Dictionary<string, string> { { "en", a_english }, { "de", a_german } });
        }
    }
}
