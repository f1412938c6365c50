// Stand-in for the Atlas server: the user manager's template part: the password-complexity
// templates (kept by the template manager), the config group that uses a template and the
// relationship modes of the contact list.
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Template;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Container;

namespace CALBEREL.Atlas.User
{
    public partial class ATUserManager
    {
        public const string TemplateCategoryPasswordComplexity = "PasswordComplexity";

        public ATUserPasswordComplexityTemplate GetPasswordComplexityTemplate(ATGuid a_templateGuid)
        {
            ATUserPasswordComplexityTemplate template = ATTemplateManager.Instance.TemplateGetData<ATUserPasswordComplexityTemplate>(a_templateGuid);
            if (template == null)
            {
                ATTemplate record = ATTemplateManager.Instance.TemplateGet(a_templateGuid);
                template = new ATUserPasswordComplexityTemplate();
                if (record != null)
                {
                    template.Name = record.Name;
                    template.Description = record.Description;
                    template.GuidTemplateContainer = record.GuidTemplateContainer;
                }
            }

            template.Guid = a_templateGuid;
            return template;
        }

        public void SavePasswordComplexityTemplate(ATGuid a_templateGuid, ATUserPasswordComplexityTemplate a_template)
        {
            a_template.Guid = a_templateGuid;
            ATTemplateManager.Instance.TemplateSaveData(a_templateGuid, a_template.Name, a_template.Description, TemplateCategoryPasswordComplexity, a_template.GuidTemplateContainer, a_template);
        }

        public List<ATVisualListItem> GetUserRelationshipModes(List<ATUserRelationshipMode> a_modes)
        {
            return (a_modes ?? new List<ATUserRelationshipMode>())
                .Select(m => new ATVisualListItem(m.ToString(), m == ATUserRelationshipMode.Mutual ? "Mutual" : "One-sided", false))
                .ToList();
        }

        public ATConfigGroup ConfigGroupQueryByTemplate(ATGuid a_templateGuid)
        {
            if (a_templateGuid == null || a_templateGuid.IsEmptyGuid)
            {
                return null;
            }

            ATDirectoryObject entry = ATDirectoryServices.GetChildObjects(ContainerBranchesGuid, null, null, true)
                .FirstOrDefault(o => o.Data is ATConfigGroup && !(o.Data is ATBranch) && ((ATConfigGroup)o.Data).TemplateGuids.Contains(a_templateGuid));

            return entry == null ? null : ConfigGroupQuery(entry.ObjectGuid, false, false, false);
        }
    }
}
