/*
 * Starts a single run of an existing connector on request. There is no parameter to fill in, and
 * the client receives a confirmation text. Execute asks ConnectorService to run the connector
 * named by the object id once. Errors are logged under the method name and come back as an error
 * result carrying the exception message.
 */
using System;

using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Config.Base;
using Base = CALBEREL.Atlas.Config.Base;


namespace CALBEREL.Atlas.Visualization.Config.Connector
{
    [ATVisualActionTypeAttribute(ActionType = ATVisualActionTypes.Start,
                                 ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.Server)]
    class ActionConnectorStart : ATVisualAction
    {
        internal ActionConnectorStart() : base()
        {
        }

        public override string ActionID
        {
            get { return "Connector.ActionIdStartConnector"; }
        }

        public override string DisplayName
        {
            get { return Base.ResX.Ids_ActionConnectorStart; }
        }

        public override IATVisualParamObject GetParameter(String a_containerID, String a_objectID)
        {
            // Null tells the caller there is nothing to edit; Execute does not read a_param.
            return null;
        }    


        public override IATVisualActionResult Execute(String a_containerID, String a_objectID, IATVisualParamObject a_param)
        {
            try
            {
                // Only the object id is used; the container id and a_param play no part in the
                // run.
                ConnectorService.RunOnce(new ATGuid(a_objectID));
                return new ATVisualActionResultOk();
            }
            catch (Exception e)
            {
                LogConfig.Generic.LOG_ERROR("ActionConnectorStart.Execute", e);
                return new ATVisualActionResultError(new ATVisualParamObjectError(e.Message));
            }
        }


        public override ATVisualActionInfo GetActionInfo(String a_objectID, String a_objectType, Object a_objectInfo)
        {
            var info = new ATVisualActionInfo(ActionID, DisplayName);
            // ConfirmText hands the client a resource text to confirm with before the run starts.
            info.AddProperty("ConfirmText", Base.ResX.Ids_ActionConnectorStartConfirm);
            info.AddProperty("DisplayStyle", ATVisualServices.EnDisplayStyle.Wiz);
            return info;
        }
    }
}
