// Stand-in for the Atlas server: an e-mail template in one language; placeholders ("[USER_LOGIN_NAME]")
// in subject and body are replaced when a mail is made from it.
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.MessageStore.MailTemplates
{
    [Serializable]
    public class MailTemplate
    {
        public MailTemplate(string a_language, string a_subject, string a_body)
        {
            Language = a_language;
            Subject = a_subject;
            Body = a_body;
        }

        public string Language { get; private set; }

        public string Subject { get; private set; }

        public string Body { get; private set; }

        public MailItem CreateMailItem(Dictionary<string, string> a_placeholders)
        {
            return new MailItem
            {
                Subject = Replace(Subject, a_placeholders),
                Body = Replace(Body, a_placeholders),
            };
        }

        private static string Replace(string a_text, Dictionary<string, string> a_placeholders)
        {
            string text = a_text ?? string.Empty;
            foreach (KeyValuePair<string, string> placeholder in a_placeholders ?? new Dictionary<string, string>())
            {
                text = text.Replace(placeholder.Key, placeholder.Value ?? string.Empty);
            }

            return text;
        }
    }
}
