namespace CALBEREL.Atlas.Visualization.Config
{
    using System;
    using System.Collections;
    using System.Data;

    /// <summary>
    /// Start data of the extended search: the empty result table and the filters' choice values
    /// </summary>
    [Serializable]
    public class CFGExtendedSearchInitData : ATVisualParamObject
    {
        #region public attributes

        /// <summary>
        /// The empty result table with its columns
        /// </summary>
        public DataSet EmptyDataSet { get; set; }

        /// <summary>
        /// The PIN security categories (CFGKeyValue) of the filter "VoicemailPINSecurity"
        /// </summary>
        public ArrayList VoicemailPINSecurityValues { get; set; } = new ArrayList();

        #endregion public attributes
    }
}
