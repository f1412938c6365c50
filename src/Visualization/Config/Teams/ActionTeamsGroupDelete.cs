namespace CALBEREL.Atlas.Visualization.Config.Teams
{
    using System;
    using CALBEREL.Atlas.Config.Base;
    using static CALBEREL.Atlas.Config.Base.Team;
    using CALBEREL.Atlas.ContactList.Team;
    using CALBEREL.Atlas.Security;

    /// <summary>
    /// Action for deleting a teams group 
    /// </summary>
    [ATVisualActionTypeAttribute(
        ActionType = ATVisualActionTypes.Standard,
        ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.NoGuard)]    
    internal class ActionTeamsGroupDelete : ATVisualAction
    {
        /// <summary>
        /// Initializes a new instance of the ActionTeamsGroupDelete class 
        /// </summary>
        internal ActionTeamsGroupDelete()
        {
        }

        /// <summary>
        /// Gets the action id 
        /// </summary>
        public override string ActionID
        {
            get { return "Teams.Group.ActionIdRemove"; }
        }

        /// <summary>
        /// Gets the display name 
        /// </summary>
        public override string DisplayName
        {
            get { return ResX.Ids_MenuActionTeamsGroupDelete; }
        }

        /// <summary>
        /// Executes an action on a given object 
        /// </summary>
        /// <param name="a_containerID">Container id of the object</param>
        /// <param name="a_objectID">Id of the resource</param>
        /// <param name="a_param">Parameter</param>
        /// <returns>Action result. 
        /// Either ATVisualActionResultOk or ATVisualActionResultError</returns>
        public override IATVisualActionResult Execute(
            string a_containerID, 
            string a_objectID,
            IATVisualParamObject a_param)
        {
            try
            {
                ICLTeamAdminManager teamAdminManager = TeamAdminManager;
                // Without a team admin manager nothing is removed, but the action still returns
                // Ok.
                if (teamAdminManager != null)
                {
                    // a_objectID must be a GUID string. A malformed or null id throws here and is
                    // returned as an error result by the catch below.
                    teamAdminManager.RemoveTeam(new Guid(a_objectID), ATCLUpdatePriority.Normal);
                }
            }
            catch (ATSecurityException e)
            {
                // This catch must stay before the general Exception catch. Security errors report
                // GetExceptionMessage, and all other errors report Message.
                return new ATVisualActionResultError(new ATVisualParamObjectError(e.GetExceptionMessage()));
            }
            catch (Exception e)
            {
                return new ATVisualActionResultError(new ATVisualParamObjectError(e.Message));
            }

            return new ATVisualActionResultOk();
        }

        /// <summary>
        /// Returns the action info 
        /// </summary>
        /// <param name="a_objectID">Id of the resource</param>
        /// <param name="a_objectType">Type of the resource</param>
        /// <param name="a_objectInfo">Object info</param>
        /// <returns>Action info</returns>
        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            ATVisualActionInfo l_actionInfo = new ATVisualActionInfo(this.ActionID, this.DisplayName);
            // GetParameter returns null, so this action has no parameter form. Only the
            // confirmation text and ExecuteOnly style are sent.
            l_actionInfo.AddProperty("ConfirmText", ResX.Ids_ConfirmDeleteTeamsGroup);			
            l_actionInfo.AddProperty("DisplayStyle", ATVisualServices.EnDisplayStyle.ExecuteOnly);
            return l_actionInfo;
        }

        /// <summary>
        /// Returns the parameter 
        /// </summary>
        /// <param name="a_containerID">Container id of the object</param>
        /// <param name="a_objectID">Id of the resource</param>
        /// <returns>Parameter</returns>
        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            // Execute needs only a_objectID, so no parameter object is built.
            return null;
        }
    }    
}
