using System;

namespace CALBEREL.Atlas.Visualization.Config.Connector
{
    /// <summary>
    /// Listendaten eines Connectors (Spalten der Connector-Liste)
    /// </summary>
    [Serializable]
    public class CFGConnectorData : ATVisualParamObject
    {
        #region ***   constructor   ***

        public CFGConnectorData ()
        {
        }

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
        /// Anzeigename des Connector-Typs
        /// </summary>
        public string ConnectorType { get; set; }

        /// <summary>
        /// Zustand des letzten Laufs
        /// </summary>
        public string Status { get; set; }

        public bool Active { get; set; }

        /// <summary>
        /// Intervall, in dem der Connector läuft
        /// </summary>
        public string Cycle { get; set; }

        /// <summary>
        /// Rechner, auf dem der Connector läuft (leer: der Server)
        /// </summary>
        public string SmartClientName { get; set; }

        #endregion
    }
}
