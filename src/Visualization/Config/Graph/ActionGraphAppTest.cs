using CALBEREL.Atlas.EfDataModel;
using CALBEREL.Atlas.GraphAppPool;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Visualization;
using System;
using CALBEREL.Atlas.Config.Base;

namespace CALBEREL.Atlas.Visualization.Config.Graph
{
    /// <summary>
    /// Hidden, unlogged refresh action. It tests Graph app settings and stores nothing.
    /// </summary>
    [ATVisualActionLogging(LoggingEnabled = false)]
    [ATVisualActionType(ActionType = ATVisualActionTypes.Refresh, ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.AdminLevel1)]
    class ActionGraphAppTest : ATVisualAction
    {
        #region Constructor
        internal ActionGraphAppTest() { }

        #endregion Constructor

        #region public Methods

        /// <summary>
        /// Unique ID of the action. 
        /// </summary>
        /// <remarks>
        /// Recommendation: action ID = namespace + classname.
        /// </remarks>
        public override string ActionID { get { return "Graph.App.ActionIdTest"; } }

        /// <summary>
        /// Name of the action that is shown to the user
        /// </summary>
        public override string DisplayName { get { return string.Empty; } }

        /// <summary>
        /// Called from the ATVisualActionManager to execute an action on a ConfigObject.
        /// </summary>
        /// <param name="a_containerID">not used</param>
        /// <param name="a_objectID">not used</param>
        /// <param name="a_param">the <see cref="CFGGraphApp"/> to test</param>
        /// <returns>A specific ConfigAction object</returns>
        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            // There is no null check here, unlike the other actions. A parameter of the wrong type
            // throws on the first property read, and the general catch returns that as an error.
            var l_guiObject = a_param as CFGGraphApp;
            // Created up front so that Ok still returns a result, with default values, when the
            // pool cannot be resolved.
            var l_guiResult = new CFGGraphAppEvaluationResult();

            try
            {
                IGraphAppPool l_managerCheckedValue = null;
                if ((l_managerCheckedValue = ATObjectFactory.Instance.Resolve<IGraphAppPool>(checkLeakNotRequired: true).Interface) != null)
                {
                    GraphAppEvalutationResult l_evaluationResult = null;

                    // Only the credentials, redirect URL and display name are tested. A null
                    // result would throw in the copy below and be reported as an error.
                    l_evaluationResult = l_managerCheckedValue.TestGraphAppConfiguration(
                        l_guiObject.AppId,
                        l_guiObject.ClientSecret,
                        l_guiObject.Tenant,
                        l_guiObject.AuthorizationRedirectUrl,
                        l_guiObject.Displayname);

                    //Transform GraphAppEvalutationResult in CFGGraphAppEvaluationResult
                    l_guiResult.ContainsFatalErrors = l_evaluationResult.ContainsFatalErrors;
                    l_guiResult.Error = l_evaluationResult.Error;
                    l_guiResult.IsCorrectlyConfiguredForCalendarSync = l_evaluationResult.IsCorrectlyConfiguredForCalendarSync;
                    l_guiResult.IsCorrectlyConfiguredForVDir = l_evaluationResult.IsCorrectlyConfiguredForVDir;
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

            // Returns the evaluation result, not the tested input.
            return new ATVisualActionResultOk(l_guiResult);
        }

        /// <summary>
        /// Called from the ATVisualActionManager to get the information about an action on a <see cref="EfGraphApp"/>
        /// </summary>
        /// <param name="objectID">not used used in case of a call from the ActionManager <see cref="ActionManagerVisualization"/></param>
        /// <returns>A ConfigActionInformation object</returns>
        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            var l_action = new ATVisualActionInfo(ActionID, DisplayName);
            // Hidden, matching the empty DisplayName.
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
            // No dialog parameter; the caller passes the CFGGraphApp to Execute.
            return null;
        }

        #endregion Public methods
    }
}
