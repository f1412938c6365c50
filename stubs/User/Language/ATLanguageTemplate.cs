// Stand-in for the Atlas server: the language template of a config group.
using System;

namespace CALBEREL.Atlas.User.Language
{
    [Serializable]
    public class ATLanguageTemplate
    {
        public ATLanguageTemplate(string a_name, string a_description, string a_language)
        {
            Name = a_name;
            Description = a_description;
            Language = a_language;
        }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>The two-letter code of the language.</summary>
        public string Language { get; set; }

        public ATGuid GuidTemplateContainer { get; set; } = ATGuid.EmptyGuid();
    }
}
