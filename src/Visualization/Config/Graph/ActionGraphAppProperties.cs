using CALBEREL.Atlas.EfDataModel;
using CALBEREL.Atlas.GraphAppPool;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Visualization;
using System;
using CALBEREL.Atlas.Config.Base;

namespace CALBEREL.Atlas.Visualization.Config.Graph
{
    /// <summary>
    /// Applies to one Graph app and needs AdminLevel1. It is also the default action for the app,
    /// shown in Ajax style.
    /// </summary>
    [ATVisualActionType(ActionType = ATVisualActionTypes.Graph, ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.AdminLevel1)]
    class ActionGraphAppProperties : ActionGraphAppBase
    {
        #region Constructor
        internal ActionGraphAppProperties() { }

        #endregion Constructor

        #region Public methods
        /// <summary>
        /// Unique ID of the action. 
        /// </summary>
        /// <remarks>
        /// Recommendation: action ID = namespace + classname.
        /// </remarks>
        public override string ActionID { get { return "Graph.App.ActionIdProperties"; } }

        /// <summary>
        /// Name of the action that is shown to the user
        /// </summary>
        public override string DisplayName { get { return ResX.Ids_ActionGraphAppProperties; } }

        /// <summary>
        /// Called from the ATVisualActionManager to execute an action on a ConfigObject.
        /// </summary>
        /// <param name="a_containerID">ignored</param>
        /// <param name="a_objectID">the <see cref="Guid"/> of the app to be updated</param>
        /// <param name="a_param">the updated app</param>
        /// <returns>A specific ConfigAction object</returns>
        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            // A parameter of any other type becomes null. Nothing is then saved, and the Ok result
            // carries null.
            var l_guiObject = a_param as CFGGraphApp;

            try
            {
                // An unchanged object skips the save but still returns Ok.
                if (l_guiObject != null && l_guiObject.HasChanged())
                {
                    IGraphAppPool l_managerCheckedValue = null;
                    // If the pool cannot be resolved, the save is skipped without an error.
                    if ((l_managerCheckedValue = ATObjectFactory.Instance.Resolve<IGraphAppPool>(checkLeakNotRequired: true).Interface) != null)
                    {
                        // a_objectID is not read here, so the app to update is identified only
                        // through the parameter object.
                        EfGraphApp l_appToConfigure = new EfGraphApp();
                        InitAppFromParam(l_guiObject, l_appToConfigure);

                        //Save updated app
                        l_managerCheckedValue.UpdateApp(l_appToConfigure);
                    }
                }
            }
            catch (ATSecurityException ex)
            {
                // This catch must stay before the general one. Security errors report
                // GetExceptionMessage() instead of Message.
                return new ATVisualActionResultError(new ATVisualParamObjectError(ex.GetExceptionMessage()));
            }
            catch (Exception ex)
            {
                return new ATVisualActionResultError(new ATVisualParamObjectError(ex.Message));
            }

            return new ATVisualActionResultOk(l_guiObject);
        }

        /// <summary>
        /// Called from the ActionManager to get the information about an action associated with an <see cref="EfGraphApp"/>
        /// </summary>
        /// <param name="objectID">not used used in case of a call from the <see cref="ATVisualActionManager"/></param>
        /// <returns>A ATConfigActionInformation object</returns>
        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            var l_info = new ATVisualActionInfo(ActionID, DisplayName);
            l_info.AddProperty("DefaultAction", true);
            l_info.AddProperty("DisplayStyle", ATVisualServices.EnDisplayStyle.Ajax);

            return l_info;
        }

        /// <summary>
        /// Called from the ActionManager to get the parameter object for an action associated with an <see cref="EfGraphApp"/>
        /// </summary>
        /// <param name="objectID">the id of the ConfigObject to get the parameter for </param>
        /// <returns>parameter object used in the configuration dialog</returns>
        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            var l_param = new CFGGraphApp();

            EfGraphApp l_dataContract = null;

            IGraphAppPool l_managerCheckedValue = null;
            if ((l_managerCheckedValue = ATObjectFactory.Instance.Resolve<IGraphAppPool>(checkLeakNotRequired: true).Interface) != null)
            {
                // new Guid throws on a null or malformed id. Nothing here catches it, so it
                // reaches the caller.
                l_dataContract = l_managerCheckedValue.GetApp(new Guid(a_objectID));
            }

            // l_dataContract is still null when the pool cannot be resolved.
            InitParamFromApp(l_param, l_dataContract);

            // Attached only after the fields are filled. Execute saves only when HasChanged() is
            // true.
            l_param.AddChangeListener();
            return l_param;
        }

        #endregion Public methods
    }
}
