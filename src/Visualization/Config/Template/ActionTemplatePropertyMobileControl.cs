/*
 * Saves the mobile control page of a template. Execute takes the edited CFGTemplateMobileControl.
 * When it reports changes, Execute builds an ATTSettingsMXP object for the template guid, fills it
 * with the inherited InitMobileControlSettingsFromParam and saves it through the user settings
 * manager. The group is then recorded under "MobileControl". GetActionInfo marks the action
 * hidden.
 */
using System;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Config.Base;
using Base = CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Settings;
using CALBEREL.Atlas.Telephony.Config;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.ATUtility;

namespace CALBEREL.Atlas.Visualization.Config.Template
{
    [ATVisualActionType(ActionType = ATVisualActionTypes.Property, IsContainerAction = true)]
    internal class ActionTemplatePropertyMobileControl : ActionTemplateBaseMobileControl
    {
        /// <summary>
        /// only Visualization class can create the Action objects *
        /// </summary>
        internal ActionTemplatePropertyMobileControl()
            :
            base()
        {
        }

        public override string ActionID
        {
            get { return "Template.ActionIdProperty.MobileControl"; }
        }

        public override String DisplayName
        {
            get { return ResX.Ids_ActionTemplateProperty; }
        }

        /// <summary>
        /// Save the dialog entries in the cfg
        /// </summary>
        /// <param name="a_param"></param>
        /// <returns></returns>
        public override IATVisualActionResult Execute(String a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            try 
            {
                // A parameter of any other type gives null, and Execute then returns Ok without
                // saving or recording.
                CFGTemplateMobileControl param = a_param as CFGTemplateMobileControl;

                if (param != null)
                {
                    if (param.HasChanged(typeof(CFGTemplateMobileControl).Name))
                    {
                        // Built fresh for the template guid and filled from the dialog, not loaded
                        // from stored settings.
                        ATTSettingsMXP atSettings = new ATTSettingsMXP(new ATGuid(a_objectID));
                        InitMobileControlSettingsFromParam(param, atSettings);

                        ATUserSettingsManager.Instance.Save(atSettings);
                    }

                    // Recorded whether or not settings changed, but skipped when the save above
                    // throws.
                    Base.Template.UpdateConfigGroup(a_objectID, "MobileControl", param);
                }
            }
            catch (ATSecurityException ex)
            {
                // Security errors return their formatted message unlogged; every other exception
                // is logged before its message is returned.
                return new ATVisualActionResultError(new ATVisualParamObjectError(ex.GetExceptionMessage()));
            }
            catch (Exception ex)
            {
                LogConfig.Generic.LOG_ERROR("ActionTemplatePropertyMobileControl.Execute", ex);
                return new ATVisualActionResultError(new ATVisualParamObjectError(ex.Message));
            }

            return new ATVisualActionResultOk();
        }

        public override ATVisualActionInfo GetActionInfo(String a_objectID, String a_objectType, Object a_objectInfo)
        {
            ATVisualActionInfo actionInfo = new ATVisualActionInfo(this.ActionID, DisplayName);
            actionInfo.AddProperty("Hidden", true);

            return actionInfo;
        }
    }
}
