// Stand-in for the Atlas server: a user's presence configuration (calendar sync, automatic profiles, Skype/Teams sync).
using System;

namespace CALBEREL.Atlas.UserPresence
{
    /// <summary>
    /// Holds one user's presence settings as plain properties. The constructor sets the version and
    /// the read-only mask, and the parameterless one gives Version1 with nothing read-only. The
    /// mask changes only through SetReadonlyMask, and pattern GUIDs and strings start empty.
    /// </summary>
    [Serializable]
    public class AUPUserConfig
    {
        public AUPUserConfig()
            : this(AUPVersion.Version1, AUPUserConfigData.None)
        {
        }

        public AUPUserConfig(AUPVersion a_version, AUPUserConfigData a_readonlyMask)
        {
            Version = a_version;
            ReadonlyMask = a_readonlyMask;
        }

        public AUPVersion Version { get; private set; }

        /// <summary>The parts the user may not change.</summary>
        public AUPUserConfigData ReadonlyMask { get; private set; }

        public static void SetReadonlyMask(AUPUserConfig a_config, AUPUserConfigData a_mask)
        {
            a_config.ReadonlyMask = a_mask;
        }

        #region Calendar

        public bool GroupWareAutoEnabled { get; set; }

        public ATGuid GroupWareDefaultPattern { get; set; } = ATGuid.EmptyGuid();

        public AUPGroupWareFlags GroupWareFlags { get; set; }

        public int GroupWareSyncDays { get; set; }

        public bool GroupWareSyncMethodeByServer { get; set; }

        public AUPGroupWareLocalSyncType GroupWareLocalSyncType { get; set; }

        public string GroupWareOutlook365AppId { get; set; } = string.Empty;

        public string GroupWareOutlook365AppName { get; set; } = string.Empty;

        public string GroupWareOutlook365ClientSecret { get; set; } = string.Empty;

        public string GroupWareOutlook365Tenant { get; set; } = string.Empty;

        public string GroupWareOutlook365RedirectUrl { get; set; } = string.Empty;

        #endregion

        #region Automatic profiles

        public bool AwayAutoEnabled { get; set; }

        public int AwayAutoMinutes { get; set; }

        public ATGuid AwayDefaultPattern { get; set; } = ATGuid.EmptyGuid();

        public AUPAwayFlags AwayFlags { get; set; }

        public bool SignedOffAutoEnabled { get; set; }

        public ATGuid SignedOffDefaultPattern { get; set; } = ATGuid.EmptyGuid();

        public bool SignedOnAutoEnabled { get; set; }

        public ATGuid SignedOnDefaultPattern { get; set; } = ATGuid.EmptyGuid();

        #endregion

        #region Skype for Business and Teams

        public AUPSkypeForBusinessSyncType SkypeForBusinessSyncType { get; set; }

        public bool SkypeForBusinessPresenceSyncMethodByServer { get; set; }

        public bool SkypeForBusinessPresenceSyncOneWay { get; set; }

        public AUPMsTeamsSyncType MsTeamsSyncType { get; set; }

        public bool MsTeamsRememberAccount { get; set; }

        #endregion
    }
}
