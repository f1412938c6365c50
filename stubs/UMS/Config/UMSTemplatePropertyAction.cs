// Stand-in for the Atlas server: the UMS module's property action for one kind of UMS template.
// Its parameter is the template in generic form (Name, Description and each setting by name).
using System;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.UMS.Config.User;
using CALBEREL.Atlas.Visualization;

namespace CALBEREL.Atlas.UMS.Config
{
    [ATVisualActionType(ActionType = ATVisualActionTypes.Property, IsContainerAction = true)]
    public class UMSTemplatePropertyAction : ATVisualAction
    {
        private readonly string m_actionID;
        private readonly string m_category;

        public UMSTemplatePropertyAction(string a_actionID, string a_category)
        {
            m_actionID = a_actionID;
            m_category = a_category;
        }

        public override string ActionID => m_actionID;

        public override string DisplayName => "Template properties";

        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            UMSTemplateSerial template = UMSTemplateManager.Instance.TemplateGet(new ATGuid(a_objectID), m_category);

            var param = new ATVisualParamGeneric();
            param["Name"] = template.Name;
            param["Description"] = template.Description;
            foreach (KeyValuePair<string, string> setting in template.Settings)
            {
                param[setting.Key] = setting.Value;
            }

            param.AddChangeListener();
            return param;
        }

        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            var param = a_param as ATVisualParamGeneric;
            if (param == null)
            {
                return new ATVisualActionResultError(new ATVisualParamObjectError("The action " + ActionID + " takes the template in generic form."));
            }

            try
            {
                UMSTemplateSerial template = UMSTemplateManager.Instance.TemplateGet(new ATGuid(a_objectID), m_category);
                template.Category = m_category;
                template.Name = Convert.ToString(param["Name"]) ?? string.Empty;
                template.Description = Convert.ToString(param["Description"]) ?? string.Empty;
                template.Settings = param.Values
                    .Where(v => v.Key != "Name" && v.Key != "Description")
                    .ToDictionary(v => v.Key, v => Convert.ToString(v.Value));

                UMSTemplateManager.Instance.TemplateSave(template);
                return new ATVisualActionResultOk();
            }
            catch (ATException ex)
            {
                return new ATVisualActionResultError(new ATVisualParamObjectError(ex.Message));
            }
        }

        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            var actionInfo = new ATVisualActionInfo(ActionID, DisplayName);
            actionInfo.AddProperty("Hidden", true);
            return actionInfo;
        }
    }
}
