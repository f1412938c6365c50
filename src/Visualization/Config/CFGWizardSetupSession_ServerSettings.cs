using System;

namespace CALBEREL.Atlas.Visualization.Config
{
	/// <summary>
	/// Configuration wizard: languages, license file and the functions of the first branch
	/// </summary>
	[Serializable]
	public class CFGWizardSetupSession_ServerSettings
	{
		/// <summary>
		/// Language of the administrator
		/// </summary>
		public string AdminLanguage { get; set; }

		/// <summary>
		/// Default language of the users
		/// </summary>
		public string UserLanguage { get; set; }

		/// <summary>
		/// Language of the default announcements
		/// </summary>
		public string AnnouncementLanguage { get; set; }

		public string LicenseFileName { get; set; }

		/// <summary>
		/// Holds the content of the license file; LicenseFileName only names it.
		/// </summary>
		public byte[] LicenseFileBytes { get; set; }

		/// <summary>
		/// The four function flags default to false, so a function stays off unless the wizard sets
		/// it.
		/// </summary>
		public bool UseFunctionCTI { get; set; }

		public bool UseFunctionUMSFax { get; set; }

		public bool UseFunctionUMSTextMessaging { get; set; }

		public bool UseFunctionUMSVoicemail { get; set; }
	}
}
