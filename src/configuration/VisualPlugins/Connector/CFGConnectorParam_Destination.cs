using System;

namespace CALBEREL.Atlas.Visualization.Config.Connector
{
    /// <summary>
    /// Connector-Parameter: Ziel der importierten Benutzer
    /// </summary>
    [Serializable]
    public class CFGConnectorParam_Destination : ATVisualParamObject
    {
        #region ***   public attributes   ***

        /// <summary>
        /// GUID der Konfigurationsgruppe, in die neue Benutzer kommen
        /// </summary>
        public string ConfigGroupGuid { get; set; }

        #endregion
    }
}
