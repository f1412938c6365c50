using System;

namespace CALBEREL.Atlas.Visualization.Config.Template
{
	/// <summary>
	/// Parameter des Vorlagenteils Instant Messaging (Archiv, Anhänge)
	/// </summary>
	[Serializable]
	public class CFGTemplateInstantMessaging : CFGTemplateBase
	{
		#region Constructors

		/// <param name="a_fileTableEnabled">Die Datenbank des IM-Servers nimmt Anhänge auf</param>
		public CFGTemplateInstantMessaging(bool a_fileTableEnabled)
		{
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
		/// Größte Anhangsgröße in MB
		/// </summary>
		public int AttachmentsMaxSize { get; set; }
		#endregion
	}
}
