// Stand-in for the Atlas server: a UMS template (announcement rules, voicemail, fax, SMS,
// collaboration): its record and its settings by name.
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.UMS.Config.User
{
    [Serializable]
    public class UMSTemplateSerial
    {
        public ATGuid Guid { get; set; } = ATGuid.EmptyGuid();

        public string Name { get; set; } = string.Empty;

        public string Description { get; set; } = string.Empty;

        public ATGuid GuidTemplateContainer { get; set; } = ATGuid.EmptyGuid();

        /// <summary>The UMS template category ("UMSVoicemailTemplate", ...).</summary>
        public string Category { get; set; }

        public Dictionary<string, string> Settings { get; set; } = new Dictionary<string, string>();
    }
}
