namespace CALBEREL.Atlas.Visualization.Config.Teams
{    
    using CALBEREL.Atlas.Config.Base;
    using static CALBEREL.Atlas.Config.Base.Team;
    using CALBEREL.Atlas.ContactList.Team;

    /// <summary>
    /// Action for creating a new team of type group  
    /// </summary>
    [ATVisualActionTypeAttribute(
        ActionType = ATVisualActionTypes.NewObject, 
        ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.NoGuard, 
        IsContainerAction = true)]    
    internal class ActionTeamsGroupNewGroup : ATVisualAction
    {
        /// <summary>
        /// Initializes a new instance of the ActionTeamsGroupNewGroup class 
        /// </summary>
        internal ActionTeamsGroupNewGroup()
        {
        }

        /// <summary>
        /// Gets the action id 
        /// </summary>
        public override string ActionID
        {
            get { return "Teams.Group.Container.ActionIdNewGroup"; }
        }

        /// <summary>
        /// Gets the display name 
        /// </summary>
        public override string DisplayName
        {
            get { return ResX.Ids_MenuActionTeamsGroupNewGroup; }
        }

        /// <summary>
        /// Executes an action on a given object 
        /// </summary>
        /// <param name="a_containerID">Container id of the object</param>
        /// <param name="a_objectID">Id of the resource</param>
        /// <param name="a_param">Parameter, for ActionTeamsGroupNewGroup it is null</param>
        /// <returns>Action result. 
        /// Either ATVisualActionResultOk or ATVisualActionResultError</returns>
        public override IATVisualActionResult Execute(
            string a_containerID, 
            string a_objectID, 
            IATVisualParamObject a_param)
        {
            // Nothing is created here, and any parameter is ignored. Execute always returns Ok
            // without side effects.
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
            l_actionInfo.AddProperty("DisplayStyle", ATVisualServices.EnDisplayStyle.ExecuteOnly);
            // NoExecute is sent together with ExecuteOnly. The Group value is the same one the
            // workgroup and monitoring-group actions use.
            l_actionInfo.AddProperty("NoExecute", true);
            l_actionInfo.AddProperty("Group", "GroupTeamsGroup");            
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
            // There is no parameter form for this action, which matches the null parameter
            // documented on Execute.
            return null;
        }
    }
}
