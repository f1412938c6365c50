// Stand-in for the Atlas server: settings that a template gives its users (client, telephony,
// mobile, instant messaging, ...); each kind is one part of a template.
using System;

namespace CALBEREL.Atlas.Settings
{
    [Serializable]
    public abstract class ATUserSettings
    {
        protected ATUserSettings(ATGuid a_guid)
        {
            Guid = a_guid ?? ATGuid.EmptyGuid();
        }

        /// <summary>The GUID of the template the settings belong to.</summary>
        public ATGuid Guid { get; internal set; }

        public string Name { get; set; } = string.Empty;

        public string Description { get; set; } = string.Empty;

        public ATGuid GuidTemplateContainer { get; set; } = ATGuid.EmptyGuid();

        /// <summary>The template category the settings are kept under.</summary>
        public abstract string TemplateCategory { get; }

        /// <summary>Brings the settings within their limits before they are saved.</summary>
        protected internal virtual void Validate()
        {
        }
    }
}
