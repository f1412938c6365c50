namespace CALBEREL.Atlas.Visualization.Config
{
    using System;
    using System.Collections;
    using System.Data;

    /// <summary>
    /// Startdaten der erweiterten Suche: die leere Ergebnistabelle und die Auswahlwerte der Filter
    /// </summary>
    [Serializable]
    public class CFGExtendedSearchInitData : ATVisualParamObject
    {
        #region public attributes

        /// <summary>
        /// Die leere Ergebnistabelle mit ihren Spalten
        /// </summary>
        public DataSet EmptyDataSet { get; set; }

        /// <summary>
        /// Die Kategorien der PIN-Sicherheit (CFGKeyValue) des Filters "VoicemailPINSecurity"
        /// </summary>
        public ArrayList VoicemailPINSecurityValues { get; set; } = new ArrayList();

        #endregion public attributes
    }
}
