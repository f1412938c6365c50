/*
 * Saves the presence page of a template. Execute takes the edited CFGTemplatePresence. When any of
 * its change flags is set, Execute gets the presence template for the object id through the
 * inherited GetTemplate, copies the dialog values into it and saves it through the presence config
 * manager. The group is then recorded under "Presence". GetActionInfo marks the action hidden.
 */
using System;
using CALBEREL.Atlas.ATUtility;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Config.Base;
using Base = CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.UserPresence;
using CALBEREL.Atlas.Visualization;

namespace CALBEREL.Atlas.Visualization.Config.Template
{
    [ATVisualActionType(ActionType = ATVisualActionTypes.Property, IsContainerAction = true)]
    internal class ActionTemplatePropertyPresence : ActionTemplateBasePresence
    {
        /// <summary>
        /// only Visualization class can create the Action objects *
        /// </summary>
        internal ActionTemplatePropertyPresence()
            :
            base()
        {
        }

        public override string ActionID
        {
            get { return "Template.ActionIdProperty.Presence"; }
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
                // Any other parameter type gives null, and Execute then returns Ok with nothing
                // saved.
                CFGTemplatePresence presenceParam = a_param as CFGTemplatePresence;

                if (presenceParam != null)
                {
                    // Admin patterns and the appointment status list have their own flags, so a
                    // change to either one still triggers the save even when HasChanged reports
                    // false.
                    if (presenceParam.AdminPatternsChanged || presenceParam.AppointmentStatusListChanged || presenceParam.HasChanged(typeof(CFGTemplatePresence).Name))
                    {
                        bool isNewTemplate = false;
                        AUPUserPresenceTemplateSerial presenceTemplate = GetTemplate(a_objectID, out isNewTemplate);

                        // A null template skips the copy and save, while the group below is still
                        // recorded.
                        if (presenceTemplate != null)
                        {
                            InitSettingsFromParam(presenceParam, presenceTemplate);

                            Base.Presence.AUPConfigManager.SaveTemplate(presenceTemplate);
                        }
                    }

                    // Runs for every parameter of this type, changed or not, unless the save above
                    // throws.
                    Base.Template.UpdateConfigGroup(a_objectID, "Presence", presenceParam);
                }
            }
            catch (ATSecurityException ex)
            {
                // Security errors return their formatted message unlogged; all other exceptions
                // are logged first.
                return new ATVisualActionResultError(new ATVisualParamObjectError(ex.GetExceptionMessage()));
            }
            catch (Exception ex)
            {
                LogConfig.Generic.LOG_ERROR("ActionTemplatePropertyPresence.Execute", ex);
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
