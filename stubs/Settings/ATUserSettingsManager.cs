// Stand-in for the Atlas server: the user settings manager. The settings are kept by the template
// manager as the data of their template; a template without settings of a kind has the defaults.
using System;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Template;

namespace CALBEREL.Atlas.Settings
{
    public class ATUserSettingsManager
    {
        public static ATUserSettingsManager Instance { get; } = new ATUserSettingsManager();

        private ATUserSettingsManager()
        {
        }

        /// <summary>The template's settings of the kind: as saved, or the defaults when none are saved.</summary>
        public T Query<T>(ATGuid a_templateGuid) where T : ATUserSettings
        {
            T settings = ATTemplateManager.Instance.TemplateGetData<T>(a_templateGuid);
            if (settings != null)
            {
                return settings;
            }

            settings = (T)Activator.CreateInstance(typeof(T), a_templateGuid);
            ATTemplate record = ATTemplateManager.Instance.TemplateGet(a_templateGuid);
            if (record != null)
            {
                settings.Name = record.Name;
                settings.Description = record.Description;
                settings.GuidTemplateContainer = record.GuidTemplateContainer;
            }

            return settings;
        }

        /// <summary>Saves the settings as their template's data; the template is created when it does not exist yet.
        /// Settings saved on the templates container make a new template, whose GUID they get.</summary>
        public void Save(ATUserSettings a_settings)
        {
            if (a_settings.Guid.IsEmptyGuid)
            {
                throw new ATException("Settings without a template cannot be saved.");
            }

            if (a_settings.Guid == ATDirectoryServices.ContainerTemplateGuid)
            {
                a_settings.Guid = ATGuid.NewGuid();
            }

            a_settings.Validate();
            ATTemplateManager.Instance.TemplateSaveData(a_settings.Guid, a_settings.Name, a_settings.Description, a_settings.TemplateCategory, a_settings.GuidTemplateContainer, a_settings);
        }
    }
}
