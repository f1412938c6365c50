namespace CALBEREL.Atlas.Visualization.Config
{
    using System;
    using System.Collections.Generic;
    using System.Data;

    /// <summary>
    /// Parameters of the extended search: the chosen filter with its inputs and the search result
    /// </summary>
    [Serializable]
    public class CFGExtendedSearch : ATVisualParamObject
    {
        #region enums

        /// <summary>
        /// Which lines the filter "WithLineInactive" checks for an inactive state
        /// </summary>
        [Flags]
        public enum eInactiveLineType
        {
            /// <summary>
            /// The values are flags and combine. PBX | Voicemail = 3 is the default and checks both
            /// kinds of line; None = 0 checks none.
            /// </summary>
            None = 0,

            /// <summary>Lines of a PBX</summary>
            PBX = 1,

            /// <summary>Lines of the voicemail (Message Bank)</summary>
            Voicemail = 2,
        }

        #endregion enums

        #region public attributes

        /// <summary>
        /// The filter (FilterType of a SearchFilterBase), e.g. "Users", "WithNoLine", "MobileControl"
        /// </summary>
        public string SearchFilterType { get; set; }

        /// <summary>
        /// Search text of the filters "Users" and "UsersSearch"
        /// </summary>
        public string Searchtext { get; set; }

        /// <summary>
        /// PIN security category of the filter "VoicemailPINSecurity" ("*" = all violations)
        /// </summary>
        public string VoicemailPinSecurityCategory { get; set; } = "*";

        /// <summary>
        /// Kind of lines of the filter "WithLineInactive"
        /// </summary>
        public eInactiveLineType InactiveLineFilterDetails { get; set; } = eInactiveLineType.PBX | eInactiveLineType.Voicemail;

        /// <summary>
        /// Mobile Control PBX of the filter "MobileControl" (empty = all PBXs)
        /// </summary>
        public string MXPPbxGuid { get; set; }

        /// <summary>
        /// Certificate state of the filter "MobileControl" (null or -1 = all states)
        /// </summary>
        public int? MXPCertState { get; set; }

        /// <summary>
        /// The search result as a table (one row per user or certificate)
        /// </summary>
        public DataSet SearchResult { get; set; }

        /// <summary>
        /// The search result of the filter "UsersSearch" as a list
        /// </summary>
        public List<CFGExtendedSearchUsersSearchHit> SearchResultAsList { get; set; }

        #endregion public attributes
    }
}
