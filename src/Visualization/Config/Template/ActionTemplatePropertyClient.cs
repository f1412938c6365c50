/*
 * Saves the client settings page of a template. Execute takes the edited CFGTemplateClient. Only
 * when it reports changes does Execute build a ClientConfigSettings object for the template guid,
 * fill it through the inherited InitSettingsFromParam and save it through the user settings
 * manager. The group is then recorded on the template under "Client", whether or not settings
 * changed. GetActionInfo marks this as the default action.
 */
using System;
using CALBEREL.Atlas.ATUtility;
using CALBEREL.Atlas.ClientConfig;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Config.Base;
using Base = CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Settings;
using CALBEREL.Atlas.Visualization;

namespace CALBEREL.Atlas.Visualization.Config.Template
{
    [ATVisualActionType(ActionType = ATVisualActionTypes.Property, IsContainerAction = true)]
    internal class ActionTemplatePropertyClient : ActionTemplateBaseClient
    {
        /// <summary>
        /// only Visualization class can create the Action objects *
        /// </summary>
        internal ActionTemplatePropertyClient()
            :
            base()
        {
        }

        public override string ActionID
        {
            get { return "Template.ActionIdProperty.Client"; }
        }

        public override String DisplayName
        {
            get { return ResX.Ids_ActionTemplateProperty; }
        }

        /// <summary>
        /// Save the dialog entries in the template
        /// </summary>
        /// <param name="a_param"></param>
        /// <returns></returns>
        public override IATVisualActionResult Execute(String a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            try
            {
                // A parameter of any other type gives null, and the method returns Ok without
                // saving anything.
                CFGTemplateClient param = a_param as CFGTemplateClient;

                if (param != null)
                {
                    // The change check is keyed by the class name, so an unchanged dialog skips
                    // the settings write.
                    if (param.HasChanged(typeof(CFGTemplateClient).Name))
                    {
                        // A new settings object is built for the template guid and filled from the
                        // dialog, rather than loaded and edited.
                        ClientConfigSettings atClientSettings = new ClientConfigSettings(new ATGuid(a_objectID));
                        InitSettingsFromParam(param, atClientSettings);

                        ATUserSettingsManager.Instance.Save(atClientSettings);
                    }

                    // Runs even when nothing changed, but only after the settings save, so a
                    // failed save skips it.
                    Base.Template.UpdateConfigGroup(a_objectID, "Client", param);
                }
            }
            catch (ATSecurityException ex)
            {
                // Security errors return their own formatted message and are not logged; other
                // exceptions are logged first.
                return new ATVisualActionResultError(new ATVisualParamObjectError(ex.GetExceptionMessage()));
            }
            catch (Exception ex)
            {
                LogConfig.Generic.LOG_ERROR("ActionTemplatePropertyClient.Execute", ex);
                return new ATVisualActionResultError(new ATVisualParamObjectError(ex.Message));
            }

            return new ATVisualActionResultOk();
        }

        public override ATVisualActionInfo GetActionInfo(String a_objectID, String a_objectType, Object a_objectInfo)
        {
            ATVisualActionInfo actionInfo = new ATVisualActionInfo(this.ActionID, DisplayName);
            actionInfo.AddProperty("DefaultAction", true);
            actionInfo.AddProperty("DisplayStyle", ATVisualServices.EnDisplayStyle.NORMAL);

            return actionInfo;
        }
    }
}
