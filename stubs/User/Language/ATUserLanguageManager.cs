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
using CALBEREL.Atlas.Container;

namespace CALBEREL.Atlas.User.Language
{
    /// <summary>
    /// A single shared instance answers language questions. The supported codes come from an app
    /// setting (default de,en,fr,it,nl,es); they are lower-cased, deduplicated and mapped to the
    /// culture's native name, and every check and fallback goes through that list. Language
    /// templates are read and saved through the template manager under category "Language". An
    /// unsaved template gets the installed UI language if it is supported, else the first supported
    /// code, else "en". A user's language lives on the user record, while the default language and
    /// the languages of GUIDs that are no users are kept in memory under one lock.
    /// </summary>
    [ATHostObject("UserLanguageManager")]
    public class ATUserLanguageManager : IATUserLanguageManager
    {
        public const string TemplateCategoryLanguage = "Language";

        public static ATUserLanguageManager Instance { get; } = new ATUserLanguageManager();

        private readonly object m_lock = new object();
        private string m_defaultLanguage = string.Empty;

        // the languages of the administrators who are no users
        private readonly Dictionary<ATGuid, string> m_adminLanguages = new Dictionary<ATGuid, string>();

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

            ATTemplateManager.Instance.TemplateSaveData(a_templateGuid, a_template.Name, a_template.Description, TemplateCategoryLanguage, a_template.GuidTemplateContainer, a_template);
        }

        public string GetDefaultLanguage()
        {
            lock (m_lock)
            {
                return m_defaultLanguage;
            }
        }

        public void SetDefaultLanguage(string a_language)
        {
            string language = CheckLanguage(a_language);
            lock (m_lock)
            {
                m_defaultLanguage = language;
            }
        }

        public void ChangeUserLanguage(ATGuid a_userGuid, string a_language)
        {
            string language = CheckLanguage(a_language);
            if (ATUserManager.Instance.UserExists(a_userGuid))
            {
                ATUserSerial user = ATUserManager.Instance.UserGet(a_userGuid, ATUserIncludeFlag.Basic, true, ATUserIncludeFlag.None);
                user.Language = language;
                ATUserManager.Instance.UserSave(user, ATUserSaveFlag.None);
                return;
            }

            lock (m_lock)
            {
                m_adminLanguages[new ATGuid(a_userGuid)] = language;
            }
        }

        private string CheckLanguage(string a_language)
        {
            string language = (a_language ?? string.Empty).Trim().ToLowerInvariant();
            if (!GetSupportedLanguages().ContainsKey(language))
            {
                throw new ATException("The language '" + a_language + "' is not supported.");
            }

            return language;
        }

        public string GetUserLanguage(ATGuid a_userGuid)
        {
            // an administrator who is no user (the built-in super administrator) speaks the language set for it, else the server's default language
            if (!ATUserManager.Instance.UserExists(a_userGuid))
            {
                lock (m_lock)
                {
                    string adminLanguage;
                    if (a_userGuid != null && m_adminLanguages.TryGetValue(a_userGuid, out adminLanguage))
                    {
                        return adminLanguage;
                    }
                }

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
