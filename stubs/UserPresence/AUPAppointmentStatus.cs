// Stand-in for the Atlas server: an appointment status of the presence module, with its name in each language.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CALBEREL.Atlas.UserPresence
{
    [Serializable]
    public class AUPAppointmentStatus
    {
        public AUPAppointmentStatus(ATGuid a_statusGuid, int a_index, int a_iconId, AUPAppointmentStatusFlags a_flags, AUPStatusIcon a_icon, Dictionary<string, string> a_names)
        {
            StatusGuid = a_statusGuid;
            Index = a_index;
            IconId = a_iconId;
            Flags = a_flags;
            Icon = a_icon;
            Names = new Dictionary<string, string>(a_names, StringComparer.OrdinalIgnoreCase);
            Active = true;
        }

        public ATGuid StatusGuid { get; private set; }

        public int Index { get; private set; }

        public int IconId { get; private set; }

        public AUPAppointmentStatusFlags Flags { get; private set; }

        public AUPStatusIcon Icon { get; private set; }

        public bool Active { get; set; }

        /// <summary>The status's names by two-letter language code.</summary>
        public Dictionary<string, string> Names { get; private set; }

        /// <summary>The name in the locale's language ("de-DE", "de", "EN", ...), else in English, else the first.</summary>
        public string GetName(string a_locale)
        {
            string language = string.IsNullOrEmpty(a_locale) ? "en" : a_locale.Split('-', '_')[0];
            string name;
            if (Names.TryGetValue(language, out name) || Names.TryGetValue("en", out name))
            {
                return name;
            }

            return Names.Values.FirstOrDefault() ?? string.Empty;
        }
    }
}
