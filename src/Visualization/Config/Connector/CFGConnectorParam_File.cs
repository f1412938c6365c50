using System;

namespace CALBEREL.Atlas.Visualization.Config.Connector
{
    /// <summary>
    /// Connector parameters: the text file of the text file connector
    /// </summary>
    [Serializable]
    public class CFGConnectorParam_File : ATVisualParamObject
    {
        #region ***   public attributes   ***

        /// <summary>
        /// Path of the text file. It is also used as the description when none is entered.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Column separator
        /// </summary>
        public string Delimiter { get; set; }

        #endregion
    }
}
