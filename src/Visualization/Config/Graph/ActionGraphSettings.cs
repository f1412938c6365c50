using CALBEREL.Atlas.EfDataModel;
using CALBEREL.Atlas.GraphAppPool;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Visualization;
using System;
using CALBEREL.Atlas.Config.Base;

namespace CALBEREL.Atlas.Visualization.Config.Graph
{
    /// <summary>
    /// Container action for the Graph settings as a whole. a_containerID and a_objectID are never
    /// read.
    /// </summary>
    [ATVisualActionType(ActionType = ATVisualActionTypes.Graph, ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.AdminLevel1, IsContainerAction = true)]
    class ActionGraphSettings : ATVisualAction
    {
        #region Constructor
        internal ActionGraphSettings() { }

        #endregion Constructor

        #region Public methods
        /// <summary>
        /// Unique ID of the action. 
        /// </summary>
        /// <remarks>
        /// Recommendation: action ID = namespace + classname.
        /// </remarks>
        public override string ActionID { get { return "Graph.Settings.Container.ActionIdSettings"; } }

        /// <summary>
        /// Name of the action that is shown to the user
        /// </summary>
        public override string DisplayName { get { return string.Empty; } }

        /// <summary>
        /// Called from the ATVisualActionManager to execute an action on a ConfigObject.
        /// </summary>
        /// <param name="a_param">the changed Graph settings</param>
        /// <returns>A specific ConfigAction object</returns>
        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            var l_guiObject = a_param as CFGGraphSettings;

            try
            {
                // A null or unchanged parameter saves nothing and still returns Ok.
                if (l_guiObject != null && l_guiObject.HasChanged())
                {
                    IGraphGeneralSettingsManager l_managerCheckedValue = null;
                    if ((l_managerCheckedValue = ATObjectFactory.Instance.Resolve<IGraphGeneralSettingsManager>(checkLeakNotRequired: true).Interface) != null)
                    {
                        //Save new Graph settings
                        l_managerCheckedValue.SetGraphSettings(new EfGraphSettings() 
                        { 
                            NotificationsActivated = l_guiObject.NotificationsActivated,
                            NotificationsUrl = l_guiObject.NotificationsUrl,
                            NotificationsListenerHost = l_guiObject.NotificationsListenerHost,
                            NotificationsListenerPort = l_guiObject.NotificationsListenerPort,
                            Domain = l_guiObject.Domain
                        });
                    }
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

            return new ATVisualActionResultOk(l_guiObject);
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
            var l_param = new CFGGraphSettings();

            IGraphGeneralSettingsManager l_managerCheckedValue = null;
            if ((l_managerCheckedValue = ATObjectFactory.Instance.Resolve<IGraphGeneralSettingsManager>(checkLeakNotRequired: true).Interface) != null)
            {
                // If no settings exist, the fields keep their defaults. Labels and the change
                // listener are still set below.
                GraphSettings l_settings = null;
                if ((l_settings = l_managerCheckedValue.GetGraphSettings()) != null)
                {
                    // The stored names (WebhookListener*, NotificationUrl) differ from the dialog
                    // names (Notifications*). This mapping and the one in Execute must be changed
                    // together.
                    l_param.NotificationsActivated = l_settings.WebhookListenerActivated;
                    l_param.NotificationsUrl = l_settings.NotificationUrl;
                    l_param.NotificationsListenerHost = l_settings.WebhookListenerHost;
                    l_param.NotificationsListenerPort = l_settings.WebhookListenerPort;
                    l_param.Domain = l_settings.Domain;
                }
            }

            // Labels are attached even when no settings could be loaded.
            l_param.SetParameterInfo(new ATVisualParameterInfo("Domain", ResX.Ids_ActionGraphSettingsDomain));
            l_param.SetParameterInfo(new ATVisualParameterInfo("NotificationsActivated", ResX.Ids_ActionGraphSettingsNotificationsActivated, true));
            l_param.SetParameterInfo(new ATVisualParameterInfo("NotificationsListener", ResX.Ids_ActionGraphSettingsNotificationsListener));
            l_param.SetParameterInfo(new ATVisualParameterInfo("NotificationsUrl", ResX.Ids_ActionGraphSettingsNotificationsUrl));
            // Attached last, after the loaded values are in place. Execute saves only when
            // HasChanged() is true.
            l_param.AddChangeListener();
            return l_param;
        }

        #endregion Public methods
    }
}
