// Stand-in for the Atlas server: the statistics module's general settings.
using System;

namespace CALBEREL.Atlas.Stats
{
    [Serializable]
    public class GeneralSettings
    {
        /// <summary>Deleting by hand instead of after a number of days.</summary>
        public const int DeleteManually = -1;

        public EnumStatsDataProtectionLevel DataProtectionLevel { get; set; } = EnumStatsDataProtectionLevel.None;

        /// <summary>Days after which the data is deleted, or DeleteManually.</summary>
        public int DeleteAfterDays { get; set; } = (int)EnumStatsDeleteAfterDays.Days1825;

        /// <summary>The time of day (hh:mm) at which old data is deleted.</summary>
        public string DeleteTime { get; set; } = "03:00";

        public bool RecordingActivated { get; set; }

        public bool WebPortalActivated { get; set; }

        public string WebPortalUrl { get; set; } = string.Empty;

        public GeneralSettings Clone()
        {
            return (GeneralSettings)MemberwiseClone();
        }
    }
}
