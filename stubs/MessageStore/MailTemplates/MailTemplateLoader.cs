// Stand-in for the Atlas server: loads the e-mail templates of one mail configuration. Each language's
// subject and body come from the appSettings "MailTemplate.<configuration>.<language>.Subject" and
// ".Body"; the server's own templates (English and German) stand where none is set.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace CALBEREL.Atlas.MessageStore.MailTemplates
{
    /// <summary>
    /// Reload starts from the built-in templates of the configuration, keyed by language, then lets
    /// each two-part appSettings key under the prefix replace that language's subject or body,
    /// keeping the other part; GetTemplate reads the list Reload last built, so it finds nothing
    /// until Reload runs.
    /// </summary>
    public class MailTemplateLoader
    {
        private static readonly Dictionary<string, MailTemplate[]> s_builtin = new Dictionary<string, MailTemplate[]>(StringComparer.OrdinalIgnoreCase)
        {
            {
                "UserPasswordResetMailConfig",
                new[]
                {
                    new MailTemplate("en", "Your new password", "Hello,\r\n\r\nyour password was reset.\r\n\r\nLogin name: [USER_LOGIN_NAME]\r\nPassword: [USER_PASSWORD]\r\n"),
                    new MailTemplate("de", "Ihr neues Kennwort", "Hallo,\r\n\r\nIhr Kennwort wurde zurückgesetzt.\r\n\r\nAnmeldename: [USER_LOGIN_NAME]\r\nKennwort: [USER_PASSWORD]\r\n"),
                }
            },
        };

        private readonly string m_configName;
        private List<MailTemplate> m_templates = new List<MailTemplate>();

        public MailTemplateLoader(string a_configName)
        {
            m_configName = a_configName;
        }

        /// <summary>Reads the templates anew.</summary>
        public void Reload()
        {
            var templates = new Dictionary<string, MailTemplate>(StringComparer.OrdinalIgnoreCase);
            MailTemplate[] builtin;
            if (s_builtin.TryGetValue(m_configName ?? string.Empty, out builtin))
            {
                foreach (MailTemplate template in builtin)
                {
                    templates[template.Language] = template;
                }
            }

            string prefix = "MailTemplate." + m_configName + ".";
            foreach (string key in ConfigurationManager.AppSettings.AllKeys.Where(k => k.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)))
            {
                string[] parts = key.Substring(prefix.Length).Split('.');
                if (parts.Length != 2)
                {
                    continue;
                }

                string language = parts[0];
                MailTemplate current;
                templates.TryGetValue(language, out current);
                string subject = current == null ? string.Empty : current.Subject;
                string body = current == null ? string.Empty : current.Body;
                if (string.Equals(parts[1], "Subject", StringComparison.OrdinalIgnoreCase))
                {
                    subject = ConfigurationManager.AppSettings[key];
                }
                else if (string.Equals(parts[1], "Body", StringComparison.OrdinalIgnoreCase))
                {
                    body = ConfigurationManager.AppSettings[key];
                }

                templates[language] = new MailTemplate(language, subject, body);
            }

            m_templates = templates.Values.ToList();
        }

        /// <summary>The template of the language, else the English one; null when the configuration has none.</summary>
        public MailTemplate GetTemplate(string a_language)
        {
            return m_templates.FirstOrDefault(t => string.Equals(t.Language, a_language, StringComparison.OrdinalIgnoreCase))
                ?? m_templates.FirstOrDefault(t => string.Equals(t.Language, "en", StringComparison.OrdinalIgnoreCase));
        }
    }
}
