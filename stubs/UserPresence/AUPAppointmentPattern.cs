// Stand-in for the Atlas server: a presence profile (appointment pattern): the status it sets and
// its data (call forwarding, team status text, ...), each kept under its name.
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.UserPresence
{
    [Serializable]
    public class AUPAppointmentPattern
    {
        private readonly Dictionary<string, object> m_data = new Dictionary<string, object>();

        public AUPAppointmentPattern(ATGuid a_appointmentPatternGuid)
        {
            AppointmentPatternGuid = a_appointmentPatternGuid;
        }

        public ATGuid AppointmentPatternGuid { get; private set; }

        public string Name { get; set; }

        public bool Active { get; set; }

        /// <summary>The profile the user's client starts with.</summary>
        public bool Default { get; set; }

        /// <summary>The appointment status the profile sets.</summary>
        public ATGuid StatusGuid { get; set; } = ATGuid.EmptyGuid();

        public AUPAppointmentPatternData ReadonlyMask { get; private set; }

        public static void SetReadonlyMask(AUPAppointmentPattern a_pattern, AUPAppointmentPatternData a_mask)
        {
            a_pattern.ReadonlyMask = a_mask;
        }

        /// <summary>The profile's data of the name ("CallForwarding", "TeamStatusText"); null when it has none.</summary>
        public object GetData(string a_name)
        {
            object data;
            return m_data.TryGetValue(a_name, out data) ? data : null;
        }

        /// <summary>Sets the data under its name: the type's name without the "AUP".</summary>
        public void SetData(object a_data)
        {
            string name = a_data.GetType().Name;
            m_data[name.StartsWith("AUP", StringComparison.Ordinal) ? name.Substring(3) : name] = a_data;
        }
    }
}
