// Stand-in for the Atlas server: the instant-messaging settings of a template (archive, attachments).
using System;
using CALBEREL.Atlas.Settings;

namespace CALBEREL.Atlas.IM.Config
{
    [Serializable]
    public class IMSettings : ATUserSettings
    {
        public const string TemplateCategoryInstantMessaging = "InstantMessaging";

        /// <summary>The largest attachment size (MB) the server takes.</summary>
        public const int AttachmentsMaxSizeLimit = 100;

        public IMSettings(ATGuid a_guid)
            : base(a_guid)
        {
        }

        public override string TemplateCategory => TemplateCategoryInstantMessaging;

        public ArchiveSettings Archive { get; } = new ArchiveSettings();

        public AttachmentsSettings Attachments { get; } = new AttachmentsSettings();

        protected internal override void Validate()
        {
            Attachments.MaxSize = Math.Max(1, Math.Min(AttachmentsMaxSizeLimit, Attachments.MaxSize));
            if (!IMServer.Instance.IsFileTableEnabled())
            {
                Attachments.Allow = false;
            }
        }

        [Serializable]
        public class ArchiveSettings
        {
            public bool AllowUserToModify { get; set; } = true;

            public bool ArchiveFinishedChats { get; set; } = true;

            public bool ArchiveGroupChatsOnly { get; set; }
        }

        [Serializable]
        public class AttachmentsSettings
        {
            public bool Allow { get; set; } = true;

            /// <summary>MB.</summary>
            public int MaxSize { get; set; } = 10;
        }
    }
}
