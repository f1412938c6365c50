using System;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Stats;

namespace CALBEREL.Atlas.Visualization.Config.Stats
{
    /// <summary>
    /// Hidden, unlogged refresh action. Execute only rebuilds the group from the parameter; nothing
    /// is saved, and success returns an empty Ok.
    /// </summary>
    [ATVisualActionLogging(LoggingEnabled = false)]
    [ATVisualActionType(ActionType = ATVisualActionTypes.Refresh, ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.AdminLevel1)]
    internal class ActionStatsGroupCheckLicense : ActionStatsGroupBase
    {
        #region Constructor
        internal ActionStatsGroupCheckLicense() { }

        #endregion Constructor

        #region Public methods
        /// <summary>
        /// Unique ID of the action. 
        /// </summary>
        /// <remarks>
        /// Recommendation: action ID = namespace + classname.
        /// </remarks>
        public override string ActionID { get { return "Stats.Group.ActionIdCheckLicense"; } }

        /// <summary>
        /// Name of the action that is shown to the user
        /// </summary>
        public override string DisplayName { get { return string.Empty; } }

        /// <summary>
        /// Called from the ATVisualActionManager to execute an action on a ConfigObject.
        /// </summary>
        /// <param name="objectID">ignored</param>
        /// <returns>A specific ConfigAction object</returns>
        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            // Null when the parameter is not a CFGStatsGroup; it is passed on unchecked.
            CFGStatsGroup l_group = a_param as CFGStatsGroup;

            try
            {
                // When the manager is null, Execute skips the check and returns Ok.
                IEmployeeGroupManager managerInstanceChecked = CALBEREL.Atlas.Config.Base.Stats.EmployeeGroupManager;

                if (managerInstanceChecked != null)
                {
                    // An exact, case-sensitive match with ATGuid.EmptyGuid().ToString() selects a
                    // new group; any other id is loaded. A null a_objectID throws and is returned
                    // as an error.
                    EmployeeGroup l_clientData = a_objectID.Equals(ATGuid.EmptyGuid().ToString()) ? managerInstanceChecked.GetNewEmployeeGroup() : managerInstanceChecked.GetEmployeeGroup(new ATGuid(a_objectID));
                    // Errors raised while loading or filling the group are what the caller sees as
                    // the check result.
                    InitEmployeeGroupFromParam(l_clientData, l_group);
                }
            }
            catch (ATSecurityException ex)
            {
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
            l_action.AddProperty("Hidden", true);

            return l_action;
        }

        /// <summary>
        /// Called from the ATVisualActionManager to get the parameter object for an action on a ConfigObject.
        /// </summary>
        /// <param name="objectID">the id of the ConfigObject to get the parameter for </param>
        /// <returns>parameter object used in the configuration dialog</returns>
        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            // No dialog parameter; the group is passed to Execute.
            return null;
        }

        #endregion Public methods
    }
}
