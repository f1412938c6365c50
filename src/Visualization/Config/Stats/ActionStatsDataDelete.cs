using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Visualization;
using System;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.Config.Base;

namespace CALBEREL.Atlas.Visualization.Config.Stats
{
    /// <summary>
    /// Action to delete statistics .
    /// </summary>
    [ATVisualActionType(ActionType = ATVisualActionTypes.Stats, ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.AdminLevel1)]
    internal class ActionStatsDataDelete : ATVisualAction
    {
        #region Constructor
        internal ActionStatsDataDelete() { }

        #endregion Constructor

        #region Public methods
        /// <summary>
        /// Unique ID of the action. 
        /// </summary>
        /// <remarks>
        /// Recommendation: action ID = namespace + classname.
        /// </remarks>
        public override string ActionID { get { return "Stats.Data.ActionIdDelete"; } }

        /// <summary>
        /// Name of the action that is shown to the user
        /// </summary>
        public override string DisplayName { get { return ResX.Ids_ActionStatsDataDelete; } }

        /// <summary>
        /// Called from the ATVisualActionManager to execute an action on a ConfigObject.
        /// </summary>
        /// <param name="a_objectID">the id of the person whose data is deleted</param>
        /// <returns>A specific ConfigAction object</returns>
        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            // Failures are returned as an error result instead of thrown, so the client receives
            // the message.
            try
            {
                var l_manager = CALBEREL.Atlas.Config.Base.Stats.PersonManager;
                // A null or malformed object ID makes the Guid constructor throw, and the error is
                // returned by the general catch. If PersonManager is null, nothing is deleted and
                // Ok is still returned.
                l_manager?.DeletePersonalUserData(new List<Guid>() { new Guid(a_objectID) });
            }
            catch (ATSecurityException ex)
            {
                // Security failures report GetExceptionMessage() rather than Message.
                return new ATVisualActionResultError(new ATVisualParamObjectError(ex.GetExceptionMessage()));
            }
            catch(Exception ex)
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
            // The client shows ConfirmText before running the action; Ajax is the display style
            // used here.
            var l_action = new ATVisualActionInfo(ActionID, DisplayName);

            l_action.AddProperty("ConfirmText", ResX.Ids_ActionStatsDataDeleteConfirm);
            l_action.AddProperty("DisplayStyle", ATVisualServices.EnDisplayStyle.Ajax);

            return l_action;
        }

        /// <summary>
        /// Called from the ATVisualActionManager to get the parameter object for an action on a ConfigObject.
        /// </summary>
        /// <param name="objectID">the id of the ConfigObject to get the parameter for </param>
        /// <returns>parameter object used in the configuration dialog</returns>
        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            // No parameter dialog; Execute relies only on the object ID.
            return null;
        }
        #endregion Public methods
    }
}
