using System;

namespace CALBEREL.Atlas.Visualization.Config
{
	/// <summary>
	/// Konfigurationsassistent: Sprachen, Lizenzdatei und die Funktionen des ersten Standorts
	/// </summary>
	[Serializable]
	public class CFGWizardSetupSession_ServerSettings
	{
		/// <summary>
		/// Sprache des Administrators
		/// </summary>
		public string AdminLanguage { get; set; }

		/// <summary>
		/// Standardsprache der Benutzer
		/// </summary>
		public string UserLanguage { get; set; }

		/// <summary>
		/// Sprache der Standardansagen
		/// </summary>
		public string AnnouncementLanguage { get; set; }

		public string LicenseFileName { get; set; }

		public byte[] LicenseFileBytes { get; set; }

		public bool UseFunctionCTI { get; set; }

		public bool UseFunctionUMSFax { get; set; }

		public bool UseFunctionUMSTextMessaging { get; set; }

		public bool UseFunctionUMSVoicemail { get; set; }
	}
}
