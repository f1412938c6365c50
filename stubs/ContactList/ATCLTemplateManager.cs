// Stand-in for the Atlas server: the contact-list module's template manager; the templates are
// kept by the template manager (category "ContactList").
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Template;
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.ContactList
{
    [ATHostObject("CLTemplateManager")]
    public class ATCLTemplateManager : IATCLTemplateManager
    {
        public const string TemplateCategoryContactList = "ContactList";

        private static readonly ATUserRelationshipType[] s_defaultUserTypes = { ATUserRelationshipType.None, ATUserRelationshipType.Colleague, ATUserRelationshipType.TeamMember };
        private static readonly ATUserRelationshipType[] s_externalTypes = { ATUserRelationshipType.None, ATUserRelationshipType.External };

        public static ATCLTemplateManager Instance { get; } = new ATCLTemplateManager();

        private ATCLTemplateManager()
        {
        }

        public void TemplateGetAllowedRelationships(ref List<ATUserRelationshipType> a_forExternal, ref List<ATUserRelationshipType> a_defaultUser)
        {
            a_forExternal = s_externalTypes.ToList();
            a_defaultUser = s_defaultUserTypes.ToList();
        }

        public void TemplateGetAllowedRelationshipModes(ref List<ATUserRelationshipMode> a_defaultUser)
        {
            a_defaultUser = new List<ATUserRelationshipMode> { ATUserRelationshipMode.OneSided, ATUserRelationshipMode.Mutual };
        }

        public ATCLContactListTemplateSerial TemplateNew()
        {
            return NewTemplate(ATGuid.NewGuid());
        }

        /// <summary>The template with the GUID: as saved, or with the default settings when the template exists
        /// (as a template or as a config group's template) but holds no contact-list settings yet.</summary>
        public List<ATCLContactListTemplateSerial> TemplateQuery(ATTemplateQueryParam a_queryParam, string a_value)
        {
            var result = new List<ATCLContactListTemplateSerial>();
            if (a_queryParam != ATTemplateQueryParam.TemplateIdent || !ATGuid.IsValidGuid(a_value))
            {
                return result;
            }

            var guid = new ATGuid(a_value);
            ATCLContactListTemplateSerial template = ATTemplateManager.Instance.TemplateGetData<ATCLContactListTemplateSerial>(guid);
            if (template == null)
            {
                ATTemplate record = ATTemplateManager.Instance.TemplateGet(guid);
                if (record == null && ATUserManager.Instance.ConfigGroupQueryByTemplate(guid) == null)
                {
                    return result;
                }

                template = NewTemplate(guid);
                if (record != null)
                {
                    template.Name = record.Name;
                    template.Description = record.Description;
                    template.GuidTemplateContainer = record.GuidTemplateContainer;
                }
            }

            result.Add(template);
            return result;
        }

        public void TemplateSave(ATCLContactListTemplateSerial a_template, bool a_updateUsers, bool a_checkRelationships)
        {
            if (a_checkRelationships
                && (!s_defaultUserTypes.Contains(a_template.DefaultRelationshipForOwnBranch)
                    || !s_defaultUserTypes.Union(s_externalTypes).Contains(a_template.DefaultRelationshipForOtherBranches)
                    || !s_externalTypes.Contains(a_template.DefaultRelationshipForExternal)))
            {
                throw new ATException("The template sets a default relationship that is not allowed.");
            }

            ATTemplateManager.Instance.TemplateSaveData(a_template.Guid, a_template.Name, a_template.Description, TemplateCategoryContactList, a_template.GuidTemplateContainer, a_template);
        }

        private static ATCLContactListTemplateSerial NewTemplate(ATGuid a_guid)
        {
            return new ATCLContactListTemplateSerial
            {
                Guid = a_guid,
                Name = string.Empty,
                Description = string.Empty,
                AllowDefaultRelationship = true,
                DefaultRelationshipForOwnBranch = ATUserRelationshipType.Colleague,
                DefaultRelationshipForOtherBranches = ATUserRelationshipType.None,
                DefaultRelationshipForExternal = ATUserRelationshipType.None,
                DefaultRelationshipMode = ATUserRelationshipMode.OneSided,
            };
        }
    }
}
