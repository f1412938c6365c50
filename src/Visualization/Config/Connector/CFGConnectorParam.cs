using System;
using System.Collections.Generic;
using System.Data;

namespace CALBEREL.Atlas.Visualization.Config.Connector
{
    /// <summary>
    /// Parameters of a connector (new, properties, configuration)
    /// </summary>
    [Serializable]
    public class CFGConnectorParam : ATVisualParamObject
    {
        #region ***   constructor   ***

        /// <summary>
        /// A null GUID becomes the empty GUID, and a null name, description or type becomes an
        /// empty string, so later Equals calls on them do not fail. DataSets, time strings and the
        /// domain are stored as given. Null dial parameter or PBX lists become empty lists.
        /// </summary>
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
        /// GUID of the connector; empty for a new connector
        /// </summary>
        public ATGuid Guid { get; set; } = ATGuid.EmptyGuid();

        public string Name { get; set; } = string.Empty;

        public string Description { get; set; } = string.Empty;

        /// <summary>
        /// Connector type ("AD", "TXT")
        /// </summary>
        public string ConnectorType { get; set; } = string.Empty;

        /// <summary>
        /// Only set for an existing connector; it stays null for a new one.
        /// </summary>
        public string ConnectorTypeDisplayName { get; set; }

        public bool Active { get; set; }

        /// <summary>
        /// Weekdays on which the connector runs (table "ActivationAtDaysOfWeek": Text, Selected, IntValue)
        /// </summary>
        public DataSet ActivationAtDaysOfWeek { get; set; }

        /// <summary>
        /// Start of the daily time window ("H:mm", empty: none)
        /// </summary>
        public string ActivationStartTime { get; set; }

        /// <summary>
        /// End of the daily time window ("H:mm", empty: none)
        /// </summary>
        public string ActivationEndTime { get; set; }

        /// <summary>
        /// Name of the chosen interval
        /// </summary>
        public string ActivationInterval { get; set; }

        /// <summary>
        /// The intervals to choose from (table "ActivationIntervals": Text, Selected)
        /// </summary>
        public DataSet ActivationIntervals { get; set; }

        /// <summary>
        /// Branches and config groups to choose from (table "ConfigGroups")
        /// </summary>
        public DataSet ConfigGroups { get; set; }

        /// <summary>
        /// The server's domain
        /// </summary>
        public string DomainName { get; set; }

        /// <summary>
        /// The sub-objects start non-null so that the config reader can fill their fields directly.
        /// </summary>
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
