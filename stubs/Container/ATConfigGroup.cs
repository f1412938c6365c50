// Stand-in for the Atlas server: a config group of a branch.
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Container
{
    [Serializable]
    public class ATConfigGroup
    {
        public ATGuid ObjectGuid { get; set; } = ATGuid.EmptyGuid();

        public ATGuid ParentObjectGuid { get; set; } = ATGuid.EmptyGuid();

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>The branch the config group belongs to.</summary>
        public ATGuid GuidBranch { get; set; } = ATGuid.EmptyGuid();

        /// <summary>The users in the group (and the groups below it), as counted by the last query.</summary>
        public int UserCount { get; set; }

        /// <summary>The branch's default config group that the group takes its defaults from; null for the
        /// default config group itself.</summary>
        public ATConfigGroup ConfigGroupDefault { get; set; }

        /// <summary>"default" for the default config group of a branch, "custom" for the others.</summary>
        public string Type { get; set; } = TypeCustom;

        public const string TypeDefault = "default";
        public const string TypeCustom = "custom";

        #region Functions

        /// <summary>The functions a config group sets, by name.</summary>
        public static readonly string[] FunctionNames =
        {
            "Announcement", "Client", "Collaboration", "ContactList", "Fax", "InstantMessaging", "Language",
            "MobileControl", "PasswordComplexity", "Presence", "Sms", "Telephony", "Voicemail", "Federation",
        };

        /// <summary>The functions switched on (for a branch: the functions the branch blocks).</summary>
        public List<string> Functions { get; set; } = new List<string>();

        /// <summary>The functions switched on that the users set each for themselves.</summary>
        public List<string> FunctionsIndividual { get; set; } = new List<string>();

        /// <summary>The functions the branch allows (filled by the query).</summary>
        public List<string> FunctionsAllowed { get; set; } = new List<string>();

        /// <summary>The functions set as in the branch's default config group (filled by the query).</summary>
        public List<string> FunctionsDefaultGroup { get; set; } = new List<string>();

        #endregion

        #region Templates of the group's functions

        public ATGuid GuidAnnouncement { get; set; } = ATGuid.EmptyGuid();

        public ATGuid GuidClient { get; set; } = ATGuid.EmptyGuid();

        public ATGuid GuidCollaboration { get; set; } = ATGuid.EmptyGuid();

        public ATGuid GuidContactList { get; set; } = ATGuid.EmptyGuid();

        public ATGuid GuidFax { get; set; } = ATGuid.EmptyGuid();

        public ATGuid GuidFederation { get; set; } = ATGuid.EmptyGuid();

        public ATGuid GuidInstantMessaging { get; set; } = ATGuid.EmptyGuid();

        public ATGuid GuidLanguage { get; set; } = ATGuid.EmptyGuid();

        public ATGuid GuidMobileControl { get; set; } = ATGuid.EmptyGuid();

        public ATGuid GuidPasswordComplexity { get; set; } = ATGuid.EmptyGuid();

        public ATGuid GuidPresence { get; set; } = ATGuid.EmptyGuid();

        public ATGuid GuidSms { get; set; } = ATGuid.EmptyGuid();

        public ATGuid GuidTelephony { get; set; } = ATGuid.EmptyGuid();

        public ATGuid GuidVoicemail { get; set; } = ATGuid.EmptyGuid();

        /// <summary>The template container that holds the group's templates.</summary>
        public ATGuid GuidTemplateContainer { get; set; } = ATGuid.EmptyGuid();

        /// <summary>The GUIDs of the templates the group uses, one for each function.</summary>
        public ATGuid[] TemplateGuids => new[]
        {
            GuidAnnouncement, GuidClient, GuidCollaboration, GuidContactList, GuidFax, GuidFederation, GuidInstantMessaging,
            GuidLanguage, GuidMobileControl, GuidPasswordComplexity, GuidPresence, GuidSms, GuidTelephony, GuidVoicemail,
        };

        #endregion

        public virtual ATConfigGroup Clone()
        {
            var clone = (ATConfigGroup)MemberwiseClone();
            clone.Functions = new List<string>(Functions ?? new List<string>());
            clone.FunctionsIndividual = new List<string>(FunctionsIndividual ?? new List<string>());
            clone.FunctionsAllowed = new List<string>(FunctionsAllowed ?? new List<string>());
            clone.FunctionsDefaultGroup = new List<string>(FunctionsDefaultGroup ?? new List<string>());
            clone.ConfigGroupDefault = ConfigGroupDefault == null ? null : ConfigGroupDefault.Clone();
            return clone;
        }
    }
}
