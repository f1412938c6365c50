/*
 * Service action that checks whether the configured mail server ports can be used. GetParameter
 * runs the port check and returns "OK" or the exception message. Execute wraps that string in a
 * success result, and the action info is always marked hidden.
 */
namespace CALBEREL.Atlas.Visualization.Config
{
    using System;
    using static CALBEREL.Atlas.Config.Base.MessageStore;

    /// <summary>
    /// Prueft ob der E-Mail Server mit den konfigurierten Ports gestartet werden kann
    /// </summary>
    [ATVisualActionType(ActionType = ATVisualActionTypes.Service, ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.None)]
    [ATVisualActionLoggingAttribute(LoggingEnabled = false)]
    public class ActionEMailGatewayRunning : ATVisualAction
    {
        public ActionEMailGatewayRunning() : base()
        {
        }

        public override string ActionID
        {
            get { return "AtlasServer.EMailGateway.ActionEMailGatewayRunning"; }
        }

        public override string DisplayName
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// GetParameter already turns port-check failures into a message string, so these catches
        /// see only other exceptions; security exceptions give their own message text.
        /// </summary>
        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            try
            {
                return new ATVisualActionResultOk(GetParameter(a_containerID, a_objectID));
            }
            catch (CALBEREL.Atlas.Security.ATSecurityException secEx)
            {
                return new ATVisualActionResultError(new ATVisualParamObjectError(secEx.GetExceptionMessage()));
            }
            catch (Exception ex)
            {
                return new ATVisualActionResultError(new ATVisualParamObjectError(ex.Message));
            }
        }

        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            ATVisualActionInfo actionInfo = new ATVisualActionInfo(ActionID, DisplayName);

            // Damit nur ein Knoten erzeugt wird
            actionInfo.AddProperty("Hidden", true);
            return actionInfo;
        }

        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            try
            {
                // Any exception from the check, including a port conflict, becomes its message
                // text, so callers get a string either way rather than an error result.
                MessageStoreSettingsManager.CheckConfiguredPortsUsedByMailServer();
                return new ATVisualParamString("OK");
            }
            catch (Exception ex)
            {
                return new ATVisualParamString(ex.Message);
            }
        }
    }
}
