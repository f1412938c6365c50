/*
 * Deletes a template chosen in the visual tree. Execute loads the template by its guid and reads
 * its category. The category decides who performs the delete: the presence config manager, the UMS
 * template service or the general template manager, checked in that order. GetActionInfo supplies
 * a confirmation text, and GetParameter supplies no parameter object. ATException errors are
 * logged and returned as an error result instead of being thrown.
 */
using System;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Config.Base;
using Base = CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.ATUtility;

namespace CALBEREL.Atlas.Visualization.Config.Template
{
    using Template = CALBEREL.Atlas.Template;
    /// <summary>
    /// Delete Template
    /// </summary>
    [ATVisualActionType(ActionType = ATVisualActionTypes.Delete)]
    internal class ActionTemplateDelete : ATVisualAction
    {
        /// <summary>
        /// only Visualization class can create the Action objects *
        /// </summary>
        internal ActionTemplateDelete()
            :
            base()
        {
        }

        public override string ActionID
        {
            get { return "Template.ActionTemplateDelete"; }
        }

        public override String DisplayName
        {
            get { return ResX.Ids_ActionTemplateDelete; }
        }

        /// <summary>
        /// Get Info parameters for this action
        /// </summary>
        /// <param name="a_objectID"></param>
        /// <returns></returns>
        public override ATVisualActionInfo GetActionInfo(String a_objectID, String a_objectType, Object a_objectInfo
            )
        {
            ATVisualActionInfo actionInfo = new ATVisualActionInfo(this.ActionID, DisplayName);

            // The confirmation text is handed to the caller as a property; this class does not ask
            // the user anything itself.
            actionInfo.AddProperty("ConfirmText", ResX.Ids_ConfirmDeleteTemplate);
            actionInfo.AddProperty("DisplayStyle", ATVisualServices.EnDisplayStyle.NORMAL);

            return actionInfo;
        }

        /// <summary>
        /// / Get Parameter for this action
        /// </summary>
        /// <param name="a_objectID"></param>
        /// <returns></returns>
        public override IATVisualParamObject GetParameter(String a_containerID, string a_objectID)
        {
            // No parameter object is returned, so Execute works from the object id alone and never
            // reads a_param.
            return null;
        }

        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            try
            {
	            Template.IATTemplateManager templateManager = Base.Template.TemplateManager;
	            // The template is loaded only to learn its category, which picks the manager that
	            // performs the delete.
	            Template.ATTemplate atTemplate = templateManager.TemplateGet(new ATGuid(a_objectID));
	            
	            // Presence is checked before UMS, so a category that matched both would go to the
	            // presence manager.
	            if (Base.Presence.IsPresenceTemplate(atTemplate.Category))
	            {
	            	Base.Presence.AUPConfigManager.DeleteTemplate(new ATGuid(a_objectID));
	            }
	            else if (UMSTemplateService.IsUMSTemplate(atTemplate.Category)) //Next Gen UMS
	            {
	            	UMSTemplateService.UMSTemnplateDelete(new ATGuid(a_objectID));
	            }
	            else
	            {
                // Any category matched by neither check falls through to the general template
                // manager.
                templateManager.TemplateDelete(new ATGuid(a_objectID));
	            }

                return new ATVisualActionResultOk();
            }
            catch (ATException ex)
            {
                // Only ATException is caught here, and the error result carries just its message.
                LogConfig.Generic.LOG_ERROR("ActionTemplateDelete.Execute", ex);
                return new ATVisualActionResultError(new ATVisualParamObjectError(ex.Message));
            }
        }
    }
}
