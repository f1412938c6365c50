// Stand-in for the Atlas server: the template manager. Templates live in the directory (object
// class "calberelAtlasTemplate"), in their template container or else in the templates container;
// the directory object's Data holds the template's settings, which the stand-in's other managers
// (client, telephony, presence, contact-list, UMS, ... settings) keep through this manager.
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.ATUtility;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.Template
{
    [ATHostObject("TemplateManager")]
    public class ATTemplateManager : IATTemplateManager
    {
        public const string ObjectClassTemplate = "calberelAtlasTemplate";
        public const string PropertyCategory = "calberelAtlasTemplate_Category";
        public const string PropertyTemplateContainer = "calberelAtlasTemplate_TemplateContainer";

        public static ATTemplateManager Instance { get; } = new ATTemplateManager();

        private readonly object m_lock = new object();

        public ATTemplate TemplateGet(ATGuid a_templateGuid)
        {
            ATDirectoryObject entry = Find(a_templateGuid);
            return entry == null ? null : ToTemplate(entry);
        }

        public void TemplateSave(ATTemplate a_template)
        {
            lock (m_lock)
            {
                ATDirectoryObject entry = Find(a_template.Guid);
                Write(a_template, entry == null ? null : entry.Data);
            }
        }

        public void TemplateDelete(ATGuid a_templateGuid)
        {
            lock (m_lock)
            {
                if (Find(a_templateGuid) == null)
                {
                    throw new ATException("The template " + a_templateGuid + " does not exist.");
                }

                ATDirectoryServices.DeleteObject(a_templateGuid);
            }
        }

        /// <summary>The templates of a category (all when none is given).</summary>
        public List<ATTemplate> TemplateQuery(string a_category)
        {
            return ATDirectoryServices.GetChildObjects(ATDirectoryServices.ContainerRootGuid, null, new[] { ObjectClassTemplate }, true)
                .Select(ToTemplate)
                .Where(t => string.IsNullOrEmpty(a_category) || t.Category == a_category)
                .ToList();
        }

        /// <summary>A copy of the settings a template holds; null when the template or its settings of that type are missing.</summary>
        public T TemplateGetData<T>(ATGuid a_templateGuid) where T : class
        {
            ATDirectoryObject entry = Find(a_templateGuid);
            return entry == null ? null : ATSerialCopy.Copy(entry.Data as T);
        }

        /// <summary>Writes the template's settings; the template is created when it does not exist yet.</summary>
        public void TemplateSaveData(ATTemplate a_template, object a_data)
        {
            lock (m_lock)
            {
                Write(a_template, ATSerialCopy.Copy(a_data));
            }
        }

        /// <summary>Writes the settings as the data of the template with the GUID, name, description, category and container.</summary>
        public void TemplateSaveData(ATGuid a_guid, string a_name, string a_description, string a_category, ATGuid a_container, object a_data)
        {
            TemplateSaveData(new ATTemplate { Guid = a_guid, Name = a_name, Description = a_description, Category = a_category, GuidTemplateContainer = a_container }, a_data);
        }

        /// <summary>Copies a template with its settings to a new template beside it; returns the new template's GUID.</summary>
        public ATGuid TemplateDuplicate(ATGuid a_templateGuid)
        {
            lock (m_lock)
            {
                ATDirectoryObject entry = Find(a_templateGuid);
                if (entry == null)
                {
                    throw new ATException("The template " + a_templateGuid + " does not exist.");
                }

                ATTemplate copy = ToTemplate(entry);
                copy.Guid = ATGuid.NewGuid();
                Write(copy, ATSerialCopy.Copy(entry.Data));
                return copy.Guid;
            }
        }

        private static ATDirectoryObject Find(ATGuid a_templateGuid)
        {
            ATDirectoryObject entry = ATDirectoryServices.FindObject(a_templateGuid);
            return entry != null && entry.IsOfClass(ObjectClassTemplate) ? entry : null;
        }

        private static void Write(ATTemplate a_template, object a_data)
        {
            if (a_template.Guid == null || a_template.Guid.IsEmptyGuid)
            {
                throw new ATException("A template needs a GUID.");
            }

            ATDirectoryObject existing = ATDirectoryServices.FindObject(a_template.Guid);
            if (existing != null && !existing.IsOfClass(ObjectClassTemplate))
            {
                throw new ATException("The object " + a_template.Guid + " is not a template.");
            }

            ATGuid container = a_template.GuidTemplateContainer ?? ATGuid.EmptyGuid();
            ATGuid parent = !container.IsEmptyGuid && ATDirectoryServices.ObjectExists(container) ? container : ATDirectoryServices.ContainerTemplateGuid;

            var entry = new ATDirectoryObject(a_template.Guid, parent, ObjectClassTemplate)
            {
                Name = a_template.Name ?? string.Empty,
                Description = a_template.Description ?? string.Empty,
                Data = a_data,
            };
            entry.Properties.Set(PropertyCategory, a_template.Category ?? string.Empty);
            entry.Properties.Set(PropertyTemplateContainer, container.ToString());
            ATDirectoryServices.WriteObject(entry);
        }

        private static ATTemplate ToTemplate(ATDirectoryObject a_entry)
        {
            ATDirectoryProperty category = a_entry.Properties[PropertyCategory];
            ATDirectoryProperty container = a_entry.Properties[PropertyTemplateContainer];
            return new ATTemplate
            {
                Guid = a_entry.ObjectGuid,
                Name = a_entry.Name,
                Description = a_entry.Description,
                Category = category == null ? string.Empty : category.Values.ValueArray[0],
                GuidTemplateContainer = container == null ? ATGuid.EmptyGuid() : new ATGuid(container.Values.ValueArray[0]),
            };
        }
    }
}
