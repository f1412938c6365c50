using System;

namespace CALBEREL.Atlas.Visualization.Config.Connector
{
    /// <summary>
    /// Connector-Parameter: die Textdatei des Textdatei-Connectors
    /// </summary>
    [Serializable]
    public class CFGConnectorParam_File : ATVisualParamObject
    {
        #region ***   public attributes   ***

        public string Path { get; set; }

        /// <summary>
        /// Trennzeichen der Spalten
        /// </summary>
        public string Delimiter { get; set; }

        #endregion
    }
}
