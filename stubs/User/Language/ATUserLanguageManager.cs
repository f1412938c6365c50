// Stand-in for the Atlas server: the user language manager. The supported languages come from the
// appSetting "ATUserLanguageManager.SupportedLanguages" (two-letter codes, comma-separated); the
// language templates are kept by the template manager.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Template;

namespace CALBEREL.Atlas.User.Language
{
    [ATHostObject("UserLanguageManager")]
    public class ATUserLanguageManager : IATUserLanguageManager
    {
        public const string TemplateCategoryLanguage = "Language";

        public static ATUserLanguageManager Instance { get; } = new ATUserLanguageManager();

        private ATUserLanguageManager()
        {
        }

        public Dictionary<string, string> GetSupportedLanguages()
        {
            return ATAppSettings.Get("ATUserLanguageManager.SupportedLanguages", "de,en,fr,it,nl,es")
                .Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(c => c.Trim().ToLowerInvariant())
                .Distinct()
                .ToDictionary(c => c, c => CultureInfo.GetCultureInfo(c).NativeName);
        }

        public ATLanguageTemplate GetLanguageTemplate(ATGuid a_templateGuid)
        {
            ATLanguageTemplate template = ATTemplateManager.Instance.TemplateGetData<ATLanguageTemplate>(a_templateGuid);
            if (template != null)
            {
                return template;
            }

            Dictionary<string, string> languages = GetSupportedLanguages();
            string language = CultureInfo.InstalledUICulture.TwoLetterISOLanguageName;
            template = new ATLanguageTemplate(string.Empty, string.Empty, languages.ContainsKey(language) ? language : languages.Keys.FirstOrDefault() ?? "en");

            ATTemplate record = ATTemplateManager.Instance.TemplateGet(a_templateGuid);
            if (record != null)
            {
                template.Name = record.Name;
                template.Description = record.Description;
                template.GuidTemplateContainer = record.GuidTemplateContainer;
            }

            return template;
        }

        public void SaveLanguageTemplate(ATGuid a_templateGuid, ATLanguageTemplate a_template)
        {
            if (!GetSupportedLanguages().ContainsKey(a_template.Language ?? string.Empty))
            {
                throw new ATException("The language '" + a_template.Language + "' is not supported.");
            }

            ATTemplateManager.Instance.TemplateSaveData(
                new ATTemplate
                {
                    Guid = a_templateGuid,
                    Name = a_template.Name,
                    Description = a_template.Description,
                    Category = TemplateCategoryLanguage,
                    GuidTemplateContainer = a_template.GuidTemplateContainer,
                },
                a_template);
        }

        public string GetUserLanguage(ATGuid a_userGuid)
        {
            // an administrator who is no user (the built-in super administrator) speaks the server's default language
            if (!ATUserManager.Instance.UserExists(a_userGuid))
            {
                return GetLanguageTemplate(ATGuid.EmptyGuid()).Language;
            }

            ATUserSerial user = ATUserManager.Instance.UserGet(a_userGuid, ATUserIncludeFlag.Basic, true, ATUserIncludeFlag.None);
            if (!string.IsNullOrWhiteSpace(user.Language))
            {
                return user.Language.Trim();
            }

            ATConfigGroup group = ATUserManager.Instance.ConfigGroupQuery(user.ParentObjectGuid, true, false, false);
            return GetLanguageTemplate(group == null ? ATGuid.EmptyGuid() : group.GuidLanguage).Language;
        }
    }
}
