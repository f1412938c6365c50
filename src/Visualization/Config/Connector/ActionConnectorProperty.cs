/*
 * Opens the settings wizard of an existing connector, identified by the object id it is called
 * for. GetParameter loads that connector's parameter object from ConnectorService, the client
 * edits it, and Execute writes it back with ConnectorService.Update. Failures are logged under the
 * method name and reported as an error result rather than thrown to the client.
 */
using System;

using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Config.Base;
using Base = CALBEREL.Atlas.Config.Base;


namespace CALBEREL.Atlas.Visualization.Config.Connector
{
    [ATVisualActionTypeAttribute(ActionType = ATVisualActionTypes.Property, 
                                 ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.Server)]
    class ActionConnectorProperty : ATVisualAction
    {
        internal ActionConnectorProperty() : base()
        {
        }

        public override string ActionID
        {
            get { return "Connector.ActionIdConnectorProperty"; }
        }

        public override string DisplayName
        {
            get { return Base.ResX.Ids_ActionConnectorProperty; }
        }

        public override IATVisualParamObject GetParameter(String a_containerID, String a_objectID)
        {
            // The object id is wrapped in an ATGuid, and the connector's current parameters are
            // loaded for it.
            return ConnectorService.CreateConnectorParam(new ATGuid(a_objectID));
        }

        public override IATVisualActionResult Execute(String a_containerID, String a_objectID, IATVisualParamObject a_param)
        {
            try
            {
                // This is the same save call the new-connector action uses, so creating and
                // editing share one path; any exception, including a failed cast of a_param, is
                // caught below.
                ConnectorService.Update((CFGConnectorParam)a_param);
                return new ATVisualActionResultOk();
            }
            catch (Exception e)
            {
                LogConfig.Generic.LOG_ERROR("ActionConnectorProperty.Execute", e);
                return new ATVisualActionResultError(new ATVisualParamObjectError(e.Message));
            }
        }


        public override ATVisualActionInfo GetActionInfo(String a_objectID, String a_objectType, Object a_objectInfo)
        {
            var info = new ATVisualActionInfo(ActionID, DisplayName);
            // Flagged as the connector's default action, shown in the wizard style.
            info.AddProperty("DefaultAction", true);
            info.AddProperty("DisplayStyle", ATVisualServices.EnDisplayStyle.Wiz);
            return info;
        }
    }
}
