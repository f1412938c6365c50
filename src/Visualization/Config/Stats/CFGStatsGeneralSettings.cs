using System;
using System.Collections;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Visualization.Config.Stats
{
    /// <summary>
    /// Parameter der allgemeinen Einstellungen der Statistik
    /// </summary>
    [Serializable]
    public class CFGStatsGeneralSettings : ATVisualParamObject
    {
        #region Constructors

        /// <summary>
        /// Auswahllisten und Vorgabewerte; die aktuellen Werte beginnen mit den Vorgaben
        /// </summary>
        public CFGStatsGeneralSettings(List<DictionaryEntry> a_dataProtectionLevels, int a_deleteAfterDaysDefault,
                                       List<DictionaryEntry> a_deleteAfterDaysList, string a_deleteTimeDefault, string a_webPortalUrlDefault)
        {
            // Null lists become empty lists, so DataProtectionLevels and DeleteAfterDaysList are
            // never null after construction. The default values are stored exactly as passed.
            DataProtectionLevels = a_dataProtectionLevels ?? new List<DictionaryEntry>();
            DeleteAfterDaysDefault = a_deleteAfterDaysDefault;
            DeleteAfterDaysList = a_deleteAfterDaysList ?? new List<DictionaryEntry>();
            DeleteTimeDefault = a_deleteTimeDefault;
            WebPortalUrlDefault = a_webPortalUrlDefault;

            // The editable values start equal to their defaults. DataProtectionLevel,
            // RecordingActivated and WebPortalActivated are not set here, so they start at 0,
            // false and false.
            DeleteAfterDays = a_deleteAfterDaysDefault;
            DeleteTime = a_deleteTimeDefault;
            WebPortalUrl = a_webPortalUrlDefault;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Auswahl der Datenschutzstufen (Wert, Text)
        /// </summary>
        public List<DictionaryEntry> DataProtectionLevels { get; set; }

        public int DataProtectionLevel { get; set; }

        /// <summary>
        /// Auswahl der Aufbewahrungsdauer in Tagen (Wert, Text; -1 = manuell)
        /// </summary>
        public List<DictionaryEntry> DeleteAfterDaysList { get; set; }

        public int DeleteAfterDaysDefault { get; set; }

        public int DeleteAfterDays { get; set; }

        public string DeleteTimeDefault { get; set; }

        /// <summary>
        /// Uhrzeit des Löschens (hh:mm)
        /// </summary>
        public string DeleteTime { get; set; }

        public bool RecordingActivated { get; set; }

        public bool WebPortalActivated { get; set; }

        public string WebPortalUrlDefault { get; set; }

        public string WebPortalUrl { get; set; }

        #endregion
    }
}
