// Stand-in for the Atlas server: the contact-list module's template manager.
using System.Collections.Generic;
using CALBEREL.Atlas.Template;
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.ContactList
{
    public interface IATCLTemplateManager
    {
        /// <summary>The relationship types a template may set for external users and as default relationship.</summary>
        void TemplateGetAllowedRelationships(ref List<ATUserRelationshipType> a_forExternal, ref List<ATUserRelationshipType> a_defaultUser);

        void TemplateGetAllowedRelationshipModes(ref List<ATUserRelationshipMode> a_defaultUser);

        /// <summary>A new template with the default settings (not saved yet).</summary>
        ATCLContactListTemplateSerial TemplateNew();

        List<ATCLContactListTemplateSerial> TemplateQuery(ATTemplateQueryParam a_queryParam, string a_value);

        void TemplateSave(ATCLContactListTemplateSerial a_template, bool a_updateUsers, bool a_checkRelationships);
    }
}
