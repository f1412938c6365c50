/*
 * Saves the contact list page of a template. Execute takes the edited CFGTemplateContactList. If
 * it reports changes, Execute gets the contact list template for the object id through the
 * inherited GetTemplate, copies the dialog values into it and saves it through the contact list
 * template manager. The group is then recorded on the template under "ContactList". GetActionInfo
 * marks the action hidden.
 */
using System;
using System.Collections.Generic;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.ATUtility;
using CALBEREL.Atlas.ContactList;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Config.Base;
using Base = CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Template;
using CALBEREL.Atlas.Visualization;

namespace CALBEREL.Atlas.Visualization.Config.Template
{
    [ATVisualActionType(ActionType = ATVisualActionTypes.Property, IsContainerAction = true)]
    internal class ActionTemplatePropertyContactList : ActionTemplateBaseContactList
    {
        /// <summary>
        /// only Visualization class can create the Action objects *
        /// </summary>
        internal ActionTemplatePropertyContactList()
            :
            base()
        {
        }

        public override string ActionID
        {
            get { return "Template.ActionIdProperty.ContactList"; }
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
                // saved or recorded.
                CFGTemplateContactList param = a_param as CFGTemplateContactList;

                if (param != null)
                {
                    if (param.HasChanged(typeof(CFGTemplateContactList).Name))
                    {
                        bool isNewTemplate = false;
                        ATCLContactListTemplateSerial contactListTemplate = GetTemplate(a_objectID, out isNewTemplate);

                        // When GetTemplate returns null the copy and save are skipped, but the
                        // config group below is still updated.
                        if (contactListTemplate != null)
                        {
                            InitSettingsFromParam(param, contactListTemplate);

                            Base.ContactList.CLTemplateManager.TemplateSave(contactListTemplate, true, true);
                        }
                    }

                    // Called for every parameter of the right type, changed or not, and skipped if
                    // the save above throws.
                    Base.Template.UpdateConfigGroup(a_objectID, "ContactList", param);
                }
            }
            catch (ATSecurityException ex)
            {
                // Security exceptions return their formatted message without logging; every other
                // exception is logged, then its message is returned.
                return new ATVisualActionResultError(new ATVisualParamObjectError(ex.GetExceptionMessage()));
            }
            catch (Exception ex)
            {
                LogConfig.Generic.LOG_ERROR("ActionTemplatePropertyContactList.Execute", ex);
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
