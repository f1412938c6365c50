using System;
using System.Collections.Generic;
using System.Data;

namespace CALBEREL.Atlas.Visualization.Config.Connector
{
    /// <summary>
    /// Parameter eines Connectors (Neu, Eigenschaften, Konfiguration)
    /// </summary>
    [Serializable]
    public class CFGConnectorParam : ATVisualParamObject
    {
        #region ***   constructor   ***

        public CFGConnectorParam ()
        {
        }

        public CFGConnectorParam (
            ATGuid a_guid,
            string a_name,
            string a_description,
            string a_connectorType,
            DataSet a_activationAtDaysOfWeek,
            string a_activationStartTime,
            string a_activationEndTime,
            string a_activationInterval,
            DataSet a_activationIntervals,
            DataSet a_configGroups,
            List<ATVisualListItem> a_dialParams,
            List<ATVisualListItem> a_pbx,
            bool a_active,
            string a_domainName)
        {
            Guid = a_guid ?? ATGuid.EmptyGuid();
            Name = a_name ?? string.Empty;
            Description = a_description ?? string.Empty;
            ConnectorType = a_connectorType ?? string.Empty;
            ActivationAtDaysOfWeek = a_activationAtDaysOfWeek;
            ActivationStartTime = a_activationStartTime;
            ActivationEndTime = a_activationEndTime;
            ActivationInterval = a_activationInterval;
            ActivationIntervals = a_activationIntervals;
            ConfigGroups = a_configGroups;
            OptionsLineCreation = new CFGConnectorParam_OptionsLineCreation (a_dialParams, a_pbx);
            Active = a_active;
            DomainName = a_domainName;
        }

        #endregion

        #region ***   public attributes   ***

        /// <summary>
        /// GUID des Connectors; leer bei einem neuen Connector
        /// </summary>
        public ATGuid Guid { get; set; } = ATGuid.EmptyGuid();

        public string Name { get; set; } = string.Empty;

        public string Description { get; set; } = string.Empty;

        /// <summary>
        /// Connector-Typ ("AD", "TXT")
        /// </summary>
        public string ConnectorType { get; set; } = string.Empty;

        public string ConnectorTypeDisplayName { get; set; }

        public bool Active { get; set; }

        /// <summary>
        /// Wochentage, an denen der Connector läuft (Tabelle "ActivationAtDaysOfWeek": Text, Selected, IntValue)
        /// </summary>
        public DataSet ActivationAtDaysOfWeek { get; set; }

        /// <summary>
        /// Beginn des täglichen Zeitfensters ("H:mm", leer: keins)
        /// </summary>
        public string ActivationStartTime { get; set; }

        /// <summary>
        /// Ende des täglichen Zeitfensters ("H:mm", leer: keins)
        /// </summary>
        public string ActivationEndTime { get; set; }

        /// <summary>
        /// Name des gewählten Intervalls
        /// </summary>
        public string ActivationInterval { get; set; }

        /// <summary>
        /// Die Intervalle zur Auswahl (Tabelle "ActivationIntervals": Text, Selected)
        /// </summary>
        public DataSet ActivationIntervals { get; set; }

        /// <summary>
        /// Standorte und Konfigurationsgruppen zur Auswahl (Tabelle "ConfigGroups")
        /// </summary>
        public DataSet ConfigGroups { get; set; }

        /// <summary>
        /// Die Domäne des Servers
        /// </summary>
        public string DomainName { get; set; }

        public CFGConnectorParam_Destination Destination { get; set; } = new CFGConnectorParam_Destination();

        public CFGConnectorParam_Account Account { get; set; } = new CFGConnectorParam_Account();

        public CFGConnectorParam_Options Options { get; set; } = new CFGConnectorParam_Options();

        public CFGConnectorParam_OptionsLineCreation OptionsLineCreation { get; set; } = new CFGConnectorParam_OptionsLineCreation();

        public CFGConnectorParam_ADAccess ADAccess { get; set; } = new CFGConnectorParam_ADAccess();

        public CFGConnectorParam_AD AD { get; set; } = new CFGConnectorParam_AD();

        public CFGConnectorParam_File File { get; set; } = new CFGConnectorParam_File();

        #endregion
    }
}
