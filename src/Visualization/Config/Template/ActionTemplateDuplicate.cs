using System;
using CALBEREL.Atlas.Config.Base;
using Base = CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Visualization;

namespace CALBEREL.Atlas.Visualization.Config.Template
{
    using Template = CALBEREL.Atlas.Template;
    /// <summary>
    /// Action to duplicate template
    /// </summary>
    [ATVisualActionType(ActionType = ATVisualActionTypes.Duplicate)]
    internal class ActionTemplateDuplicate : ATVisualAction
    {
        /// <summary>
        /// only Visualization class can create the Action objects *
        /// </summary>
        internal ActionTemplateDuplicate()
            :
            base()
        {
        }

        public override string ActionID
        {
            get { return "Template.ActionTemplateDuplicate"; }
        }

        public override String DisplayName
        {
            get { return ResX.Ids_ActionTemplateDuplicate; }
        }

        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            // Stays at ATGuid.EmptyGuid() unless the duplicate call completes, so when no UMS
            // template manager is available the Ok result below carries that value.
            ATGuid templateGuid = ATGuid.EmptyGuid();

            try
            {
                UMS.Config.User.IUMSTemplateManager um = null;

                // Duplication goes only through the UMS template manager. It is read once, so the
                // null check and the call use the same instance.
                if ((um = Base.UM.UMSTemplateManager) != null)
                {
                    templateGuid = um.TemplateDuplicate(new ATGuid(a_objectID));
                }
            }
            catch (ATSecurityException ex)
            {
                // Security failures report the exception's own message text and are not logged;
                // any other exception reports ex.Message.
                return new ATVisualActionResultError(new ATVisualParamObjectError(ex.GetExceptionMessage()));
            }
            catch (Exception ex)
            {
                return new ATVisualActionResultError(new ATVisualParamObjectError(ex.Message));
            }

            return new ATVisualActionResultOk(new ATVisualParamGuid(templateGuid));
        }

        /// <summary>
        /// Get Info parameters for this action
        /// </summary>
        /// <param name="a_objectID"></param>
        /// <returns></returns>
        public override ATVisualActionInfo GetActionInfo(String a_objectID, String a_objectType, Object a_objectInfo)
        {
            ATVisualActionInfo actionInfo = new ATVisualActionInfo(this.ActionID, DisplayName);
            actionInfo.AddProperty("DisplayStyle", ATVisualServices.EnDisplayStyle.NORMAL);

            //Only certain templates types will be allowed to be copied via leftclick action, otherwise hide it
            Template.ATTemplate atTemplate = Base.Template.TemplateManager.TemplateGet(new ATGuid(a_objectID));
            // The comparison is an exact, case-sensitive string match, so any other spelling of
            // the category also gets Hidden.
            if (!atTemplate.Category.Equals("UMSAnnouncementRuleTemplate"))
            {
                actionInfo.AddProperty("Hidden", true);
            }

            return actionInfo;
        }

        /// <summary>
        /// / Get Parameter for this action
        /// </summary>
        /// <param name="a_objectID"></param>
        /// <returns></returns>
        public override IATVisualParamObject GetParameter(String a_containerID, string a_objectID)
        {
            return null;	//For "Duplicate" no parameters are needed, so don't return (default) ParameterDialog
        }



    }
}
