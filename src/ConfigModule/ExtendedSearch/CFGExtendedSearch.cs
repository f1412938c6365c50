namespace CALBEREL.Atlas.Visualization.Config
{
    using System;
    using System.Collections.Generic;
    using System.Data;

    /// <summary>
    /// Parameter der erweiterten Suche: der gewählte Filter mit seinen Angaben und das Suchergebnis
    /// </summary>
    [Serializable]
    public class CFGExtendedSearch : ATVisualParamObject
    {
        #region enums

        /// <summary>
        /// Welche Leitungen der Filter "WithLineInactive" auf einen inaktiven Zustand prüft
        /// </summary>
        [Flags]
        public enum eInactiveLineType
        {
            None = 0,

            /// <summary>Leitungen einer TK-Anlage</summary>
            PBX = 1,

            /// <summary>Leitungen der Voicemail (Message Bank)</summary>
            Voicemail = 2,
        }

        #endregion enums

        #region public attributes

        /// <summary>
        /// Der Filter (FilterType eines SearchFilterBase), z.B. "Users", "WithNoLine", "MobileControl"
        /// </summary>
        public string SearchFilterType { get; set; }

        /// <summary>
        /// Suchtext der Filter "Users" und "UsersSearch"
        /// </summary>
        public string Searchtext { get; set; }

        /// <summary>
        /// Kategorie der PIN-Sicherheit des Filters "VoicemailPINSecurity" ("*" = alle Verstöße)
        /// </summary>
        public string VoicemailPinSecurityCategory { get; set; } = "*";

        /// <summary>
        /// Art der Leitungen des Filters "WithLineInactive"
        /// </summary>
        public eInactiveLineType InactiveLineFilterDetails { get; set; } = eInactiveLineType.PBX | eInactiveLineType.Voicemail;

        /// <summary>
        /// Mobile-Control-Anlage des Filters "MobileControl" (leer = alle Anlagen)
        /// </summary>
        public string MXPPbxGuid { get; set; }

        /// <summary>
        /// Zertifikatsstatus des Filters "MobileControl" (null oder -1 = alle Zustände)
        /// </summary>
        public int? MXPCertState { get; set; }

        /// <summary>
        /// Das Suchergebnis als Tabelle (eine Zeile je Benutzer bzw. Zertifikat)
        /// </summary>
        public DataSet SearchResult { get; set; }

        /// <summary>
        /// Das Suchergebnis des Filters "UsersSearch" als Liste
        /// </summary>
        public List<CFGExtendedSearchUsersSearchHit> SearchResultAsList { get; set; }

        #endregion public attributes
    }
}
