using System;

namespace CALBEREL.Atlas.Visualization.Config
{
	/// <summary>
	/// Konfigurationsassistent: der erste Standort und seine Wählparameter
	/// </summary>
	[Serializable]
	public class CFGWizardSetupSession_BranchSettings
	{
		public string BranchName { get; set; }

		public int? CountryCode { get; set; }

		public int? AreaCode { get; set; }

		/// <summary>
		/// Anlagenrufnummer
		/// </summary>
		public int? HomeNumber { get; set; }

		/// <summary>
		/// Länge der internen Rufnummern (Telefonie)
		/// </summary>
		public int? InternalCnoLength { get; set; }

		/// <summary>
		/// Länge der internen Rufnummern (Fax und Voicemail)
		/// </summary>
		public int? InternalCnoLengthFaxVoicemail { get; set; }

		/// <summary>
		/// Amtsholung
		/// </summary>
		public int? TrkAccessCode { get; set; }
	}
}
