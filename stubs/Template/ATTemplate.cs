// Stand-in for the Atlas server: a configuration template, one part of a config group's settings
// (client, telephony, presence, contact list, UMS, ...).
using System;

namespace CALBEREL.Atlas.Template
{
    [Serializable]
    public class ATTemplate
    {
        public ATGuid Guid { get; set; } = ATGuid.EmptyGuid();

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>The kind of template: "Client", "Telephony", "Presence", "UMSAnnouncementRuleTemplate", ...</summary>
        public string Category { get; set; }

        /// <summary>The template container the template lies in.</summary>
        public ATGuid GuidTemplateContainer { get; set; } = ATGuid.EmptyGuid();
    }
}
