// Stand-in for the Atlas server: the template manager.
namespace CALBEREL.Atlas.Template
{
    public interface IATTemplateManager
    {
        /// <summary>The template's record; null when there is none.</summary>
        ATTemplate TemplateGet(ATGuid a_templateGuid);

        /// <summary>Writes the template's record (name, description, category, container); its settings stay.</summary>
        void TemplateSave(ATTemplate a_template);

        /// <summary>Deletes the template with its settings.</summary>
        void TemplateDelete(ATGuid a_templateGuid);
    }
}
