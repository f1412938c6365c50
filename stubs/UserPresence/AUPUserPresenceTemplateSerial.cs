// Stand-in for the Atlas server: a presence template: its profiles, the appointment states it
// offers and the presence configuration it gives its users.
using System;
using System.Collections.Generic;
using CALBEREL.Atlas.ATUtility;

namespace CALBEREL.Atlas.UserPresence
{
    [Serializable]
    public class AUPUserPresenceTemplateSerial
    {
        private AUPUserConfig m_userConfig = new AUPUserConfig();
        private AUPUserConfigData m_userConfigDefaults = AUPUserConfigData.None;

        public ATGuid Guid { get; set; } = ATGuid.EmptyGuid();

        public string Name { get; set; } = string.Empty;

        public string Description { get; set; } = string.Empty;

        public ATGuid GuidTemplateContainer { get; set; } = ATGuid.EmptyGuid();

        /// <summary>The presence profiles the administrator gives the users.</summary>
        public AUPAppointmentPatternCollection AdminPatterns { get; set; } = new AUPAppointmentPatternCollection();

        /// <summary>The appointment states, each active for the template's users or not.</summary>
        public AUPAppointmentStatusCollection AppointmentStatusList { get; set; } = new AUPAppointmentStatusCollection();

        /// <summary>The status texts the users may choose from.</summary>
        public List<string> DefaultsStatusTextList { get; set; } = new List<string>();

        public AUPPolicy Policy { get; set; }

        public AUPTemplateResetFlags ResetFlags { get; set; }

        /// <summary>A copy of the users' presence configuration and the parts set as defaults.</summary>
        public void GetUserConfig(ref AUPUserConfig a_userConfig, ref AUPUserConfigData a_defaults)
        {
            a_userConfig = ATSerialCopy.Copy(m_userConfig);
            a_defaults = m_userConfigDefaults;
        }

        public void SetUserConfig(AUPUserConfig a_userConfig, AUPUserConfigData a_defaults)
        {
            m_userConfig = ATSerialCopy.Copy(a_userConfig);
            m_userConfigDefaults = a_defaults;
        }
    }
}
