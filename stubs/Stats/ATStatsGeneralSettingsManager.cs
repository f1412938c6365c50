// Stand-in for the Atlas server: the statistics module's general settings, kept in memory.
using System;
using System.Globalization;
using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.Stats
{
    [ATHostObject("StatsGeneralSettingsManager")]
    public class ATStatsGeneralSettingsManager : IGeneralSettingsManager
    {
        public static ATStatsGeneralSettingsManager Instance { get; } = new ATStatsGeneralSettingsManager();

        private readonly object m_lock = new object();

        private GeneralSettings m_settings = new GeneralSettings();

        private ATStatsGeneralSettingsManager()
        {
        }

        public GeneralSettings GetSettings()
        {
            lock (m_lock)
            {
                GeneralSettings settings = m_settings.Clone();
                if (string.IsNullOrWhiteSpace(settings.WebPortalUrl))
                {
                    settings.WebPortalUrl = ATGeneralSettingsManager.UrlAnalyticsDefault;
                }

                return settings;
            }
        }

        public void SetSettings(GeneralSettings a_settings)
        {
            if (a_settings == null)
            {
                throw new ArgumentNullException("a_settings");
            }

            if (!Enum.IsDefined(typeof(EnumStatsDataProtectionLevel), a_settings.DataProtectionLevel))
            {
                throw new ATException(string.Format("The data protection level {0} is unknown.", a_settings.DataProtectionLevel));
            }

            if (a_settings.DeleteAfterDays != GeneralSettings.DeleteManually && !Enum.IsDefined(typeof(EnumStatsDeleteAfterDays), a_settings.DeleteAfterDays))
            {
                throw new ATException(string.Format("The statistics data cannot be kept for {0} days.", a_settings.DeleteAfterDays));
            }

            DateTime time;
            if (!DateTime.TryParseExact((a_settings.DeleteTime ?? string.Empty).Trim(), new[] { "H:mm", "HH:mm" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
            {
                throw new ATException(string.Format("The deletion time \"{0}\" is not a time of day (hh:mm).", a_settings.DeleteTime));
            }

            a_settings.DeleteTime = time.ToString("HH:mm", CultureInfo.InvariantCulture);
            a_settings.WebPortalUrl = string.IsNullOrWhiteSpace(a_settings.WebPortalUrl) ? ATGeneralSettingsManager.UrlAnalyticsDefault : a_settings.WebPortalUrl.Trim();

            lock (m_lock)
            {
                m_settings = a_settings.Clone();
            }
        }
    }
}
