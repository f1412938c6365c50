/*
 * Offers creation of one connector of a given type as a wizard action inside the connector
 * container. The container manager builds one instance per installed connector type, passing in
 * the type key, its display name and a preliminary GUID. The wizard gets a blank parameter object
 * from GetParameter, the user edits it, and Execute saves it through ConnectorService.
 */
using System;

using CALBEREL.Atlas.DirectoryConnector;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Config.Base;
using Base = CALBEREL.Atlas.Config.Base;


namespace CALBEREL.Atlas.Visualization.Config.Connector
{
    [ATVisualActionTypeAttribute(ActionType = ATVisualActionTypes.New, 
                                 ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.Server,
                                 IsContainerAction = true)]
    class ActionConnectorNew : ATVisualAction
    {
        /// <summary>
        /// Connector type key; it is appended to ActionID and written into the parameter object, so
        /// each type gets its own action.
        /// </summary>
        private String connectorType;
        private String connectorName;
        /// <summary>
        /// Kept as text only so GetActionInfo can pass it to the client as the PreliminaryGuid
        /// property.
        /// </summary>
        private String preliminaryGuid;

        internal ActionConnectorNew(String connectorType, String connectorName, String preliminaryGuid) : base()
        {
            this.connectorName = connectorName;
            this.connectorType = connectorType;
            this.preliminaryGuid = preliminaryGuid;
        }

        public override string ActionID
        {
            // For a type key "T1" this yields "Container.Connectors.ActionIdNewT1", which keeps
            // the actions of different types apart.
            get { return "Container.Connectors.ActionIdNew" + connectorType; }
        }

        public override string DisplayName
        {
            get { return connectorName; }
        }

        public override IATVisualParamObject GetParameter(String a_containerID, String a_objectID)
        {
            // Starts from the empty GUID rather than loading by object id, and builds the default
            // name from the type's display name.
            var param = ConnectorService.CreateConnectorParam(ATGuid.EmptyGuid());
            param.ConnectorType = connectorType;
            param.ConnectorTypeDisplayName = ConnectorService.GetConnectorTypeDisplayName(connectorType);
            param.Name = Base.ResX.Ids_Connector_Name(param.ConnectorTypeDisplayName);
            return param;
        }


        public override IATVisualActionResult Execute(String a_containerID, String a_objectID, IATVisualParamObject a_param)
        {
            try
            {
                // A parameter of another type fails the cast; that exception is caught below like
                // any failure of Update and comes back as an error result with its message.
                ConnectorService.Update((CFGConnectorParam)a_param);
                return new ATVisualActionResultOk();
            }
            catch (Exception e)
            {
                LogConfig.Generic.LOG_ERROR("ActionConnectorNew.Execute", e);
                return new ATVisualActionResultError(new ATVisualParamObjectError(e.Message));
            }
        }


        public override ATVisualActionInfo GetActionInfo(String a_objectID, String a_objectType, Object a_objectInfo)
        {
            var info = new ATVisualActionInfo(ActionID, DisplayName);
            info.AddProperty("DisplayStyle", ATVisualServices.EnDisplayStyle.Wiz);
            info.AddProperty("Group", "GroupConnectorNew");
            // Uses the same group name as the heading action, so the client can place them
            // together.
            info.AddProperty("PreliminaryGuid", preliminaryGuid);
            return info;
        }
    }
}
