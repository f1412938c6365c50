// Stand-in for the Atlas server: the UMS module's template service that the configuration module
// asks for the UMS template actions and to delete UMS templates.
using CALBEREL.Atlas.UMS.Config;
using CALBEREL.Atlas.UMS.Config.User;
using CALBEREL.Atlas.Visualization;

namespace CALBEREL.Atlas.Visualization.Config.Template
{
    public static class UMSTemplateService
    {
        /// <summary>The UMS module's template action with the ID; null for an ID it does not know.</summary>
        public static ATVisualAction GetAction(string a_actionID)
        {
            switch (a_actionID)
            {
                case "Template.ActionIdProperty.Announcement":
                    return new UMSTemplatePropertyAction(a_actionID, UMSTemplateManager.CategoryAnnouncementRule);
                case "Template.ActionIdProperty.Collaboration":
                    return new UMSTemplatePropertyAction(a_actionID, UMSTemplateManager.CategoryCollaboration);
                case "Template.ActionIdProperty.Fax":
                    return new UMSTemplatePropertyAction(a_actionID, UMSTemplateManager.CategoryFax);
                case "Template.ActionIdProperty.Sms":
                    return new UMSTemplatePropertyAction(a_actionID, UMSTemplateManager.CategorySms);
                case "Template.ActionIdProperty.VoiceMail":
                    return new UMSTemplatePropertyAction(a_actionID, UMSTemplateManager.CategoryVoicemail);
                default:
                    return null;
            }
        }

        public static bool IsUMSTemplate(string a_category)
        {
            return UMSTemplateManager.IsUMSCategory(a_category);
        }

        public static void UMSTemnplateDelete(ATGuid a_templateGuid)
        {
            UMSTemplateManager.Instance.TemplateDelete(a_templateGuid);
        }
    }
}
