// Stand-in for the Atlas server: the UMS module's template manager; the UMS templates are kept by
// the template manager under their UMS categories.
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Template;

namespace CALBEREL.Atlas.UMS.Config.User
{
    [ATHostObject("UMSTemplateManager")]
    public class UMSTemplateManager : IUMSTemplateManager
    {
        public const string CategoryAnnouncementRule = "UMSAnnouncementRuleTemplate";
        public const string CategoryCollaboration = "UMSCollaborationTemplate";
        public const string CategoryFax = "UMSFaxTemplate";
        public const string CategorySms = "UMSSmsTemplate";
        public const string CategoryVoicemail = "UMSVoicemailTemplate";

        private static readonly string[] s_categories = { CategoryAnnouncementRule, CategoryCollaboration, CategoryFax, CategorySms, CategoryVoicemail };

        public static UMSTemplateManager Instance { get; } = new UMSTemplateManager();

        private UMSTemplateManager()
        {
        }

        public static bool IsUMSCategory(string a_category)
        {
            return s_categories.Contains(a_category);
        }

        public ATGuid TemplateDuplicate(ATGuid a_templateGuid)
        {
            ATTemplate record = ATTemplateManager.Instance.TemplateGet(a_templateGuid);
            if (record == null || !IsUMSCategory(record.Category))
            {
                throw new ATException("The template " + a_templateGuid + " is not a UMS template.");
            }

            ATGuid copyGuid = ATTemplateManager.Instance.TemplateDuplicate(a_templateGuid);
            UMSTemplateSerial copy = ATTemplateManager.Instance.TemplateGetData<UMSTemplateSerial>(copyGuid);
            if (copy != null)
            {
                copy.Guid = copyGuid;
                ATTemplateManager.Instance.TemplateSaveData(copy.Guid, copy.Name, copy.Description, copy.Category, copy.GuidTemplateContainer, copy);
            }

            return copyGuid;
        }

        /// <summary>The UMS template of the category: as saved, or a new one with no settings.</summary>
        public UMSTemplateSerial TemplateGet(ATGuid a_templateGuid, string a_category)
        {
            UMSTemplateSerial template = ATTemplateManager.Instance.TemplateGetData<UMSTemplateSerial>(a_templateGuid);
            if (template != null)
            {
                return template;
            }

            template = new UMSTemplateSerial { Guid = a_templateGuid, Category = a_category };
            ATTemplate record = ATTemplateManager.Instance.TemplateGet(a_templateGuid);
            if (record != null)
            {
                template.Name = record.Name;
                template.Description = record.Description;
                template.GuidTemplateContainer = record.GuidTemplateContainer;
            }

            return template;
        }

        public void TemplateSave(UMSTemplateSerial a_template)
        {
            if (!IsUMSCategory(a_template.Category))
            {
                throw new ATException("'" + a_template.Category + "' is not a UMS template category.");
            }

            ATTemplateManager.Instance.TemplateSaveData(a_template.Guid, a_template.Name, a_template.Description, a_template.Category, a_template.GuidTemplateContainer, a_template);
        }

        public void TemplateDelete(ATGuid a_templateGuid)
        {
            ATTemplate record = ATTemplateManager.Instance.TemplateGet(a_templateGuid);
            if (record == null || !IsUMSCategory(record.Category))
            {
                throw new ATException("The template " + a_templateGuid + " is not a UMS template.");
            }

            ATTemplateManager.Instance.TemplateDelete(a_templateGuid);
        }
    }
}
