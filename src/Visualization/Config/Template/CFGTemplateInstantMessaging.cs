using System;

namespace CALBEREL.Atlas.Visualization.Config.Template
{
	/// <summary>
	/// Parameters of the template part instant messaging (archive, attachments)
	/// </summary>
	[Serializable]
	public class CFGTemplateInstantMessaging : CFGTemplateBase
	{
		#region Constructors

		/// <param name="a_fileTableEnabled">The IM server's database takes attachments</param>
		public CFGTemplateInstantMessaging(bool a_fileTableEnabled)
		{
			// Fixed at construction. The attachment settings below stay settable whether it is
			// true or false.
			FileTableEnabled = a_fileTableEnabled;
		}
		#endregion

		#region Public Properties

		public bool FileTableEnabled { get; private set; }

		public bool ArchiveAllowUserToModify { get; set; }

		public bool ArchiveFinishedChats { get; set; }

		public bool ArchiveGroupChatsOnly { get; set; }

		public bool AttachmentsAllow { get; set; }

		/// <summary>
		/// Largest attachment size in MB
		/// </summary>
		public int AttachmentsMaxSize { get; set; }
		#endregion
	}
}
