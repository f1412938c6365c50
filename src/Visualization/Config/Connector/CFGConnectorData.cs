using System;

namespace CALBEREL.Atlas.Visualization.Config.Connector
{
    /// <summary>
    /// List data of a connector (columns of the connector list)
    /// </summary>
    [Serializable]
    public class CFGConnectorData : ATVisualParamObject
    {
        #region ***   constructor   ***

        /// <summary>
        /// Values are stored as given; null strings stay null.
        /// </summary>
        public CFGConnectorData (string a_connectorType, string a_status, bool a_active, string a_cycle, string a_smartClientName)
        {
            ConnectorType = a_connectorType;
            Status = a_status;
            Active = a_active;
            Cycle = a_cycle;
            SmartClientName = a_smartClientName;
        }

        #endregion

        #region ***   public attributes   ***

        /// <summary>
        /// Display name of the connector type
        /// </summary>
        public string ConnectorType { get; set; }

        /// <summary>
        /// State of the last run
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Active flag of the connector as stored in its configuration.
        /// </summary>
        public bool Active { get; set; }

        /// <summary>
        /// Interval in which the connector runs
        /// </summary>
        public string Cycle { get; set; }

        /// <summary>
        /// Machine the connector runs on (empty: the server)
        /// </summary>
        public string SmartClientName { get; set; }

        #endregion
    }
}
