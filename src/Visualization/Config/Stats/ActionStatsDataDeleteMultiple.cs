using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Visualization;
using System;
using System.Linq;
using CALBEREL.Atlas.Config.Base;

namespace CALBEREL.Atlas.Visualization.Config.Stats
{
    /// <summary>
    /// Action to delete statistics.
    /// </summary>
    [ATVisualActionLogging(LoggingEnabled = false)]
    [ATVisualActionType(ActionType = ATVisualActionTypes.Stats, ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.AdminLevel1)]
    internal class ActionStatsDataDeleteMultiple : ATVisualAction
    {
        #region Constructor
        internal ActionStatsDataDeleteMultiple() { }

        #endregion Constructor

        #region Public methods
        /// <summary>
        /// Unique ID of the action. 
        /// </summary>
        /// <remarks>
        /// Recommendation: action ID = namespace + classname.
        /// </remarks>
        public override string ActionID { get { return "Stats.Data.Container.ActionIdDeleteMultiple"; } }

        /// <summary>
        /// Name of the action that is shown to the user
        /// </summary>
        public override string DisplayName { get { return ResX.Ids_ActionStatsDataDelete; } }

        /// <summary>
        /// Called from the ATVisualActionManager to execute an action on a ConfigObject.
        /// </summary>
        /// <param name="a_param">the selection of persons whose data is deleted</param>
        /// <returns>A specific ConfigAction object</returns>
        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            try
            {
                var l_manager = CALBEREL.Atlas.Config.Base.Stats.PersonManager;
                // The cast throws for any other parameter type, and a null param throws on
                // ObjectGuids. ToList parses every ID before the call, so one malformed ID aborts
                // the whole batch and deletes nothing. Both end in the general catch.
                l_manager?.DeletePersonalUserData(((ATVisualParamObjectMultiSelect)a_param).ObjectGuids.Select(o => new Guid(o)).ToList());
            }
            catch (ATSecurityException ex)
            {
                // Security failures report GetExceptionMessage() rather than Message.
                return new ATVisualActionResultError(new ATVisualParamObjectError(ex.GetExceptionMessage()));
            }
            catch (Exception ex)
            {
                return new ATVisualActionResultError(new ATVisualParamObjectError(ex.Message));
            }

            return new ATVisualActionResultOk();
        }

        /// <summary>
        /// Called from the ATVisualActionManager to get the information about an action on a <see cref="ATConfigContainer"/>.
        /// </summary>
        /// <param name="objectID">not used used in case of a call from the ActionManager <see cref="ActionManagerVisualization"/></param>
        /// <returns>A ConfigActionInformation object</returns>
        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            var l_action = new ATVisualActionInfo(ActionID, DisplayName);
            // Uses the plural confirmation text, unlike the single-person delete action.
            l_action.AddProperty("ConfirmText", ResX.Ids_ActionStatsDataDeleteConfirmMultiple);
            l_action.AddProperty("Action.Global.Resource", true);

            return l_action;
        }

        /// <summary>
        /// Called from the ATVisualActionManager to get the parameter object for an action on a ConfigObject.
        /// </summary>
        /// <param name="objectID">the id of the ConfigObject to get the parameter for </param>
        /// <returns>parameter object used in the configuration dialog</returns>
        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            // No dialog parameter is built; the selection comes from the caller as a_param.
            return null;
        }
        #endregion Public methods
    }
}
