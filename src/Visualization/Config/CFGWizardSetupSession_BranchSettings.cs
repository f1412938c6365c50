using System;

namespace CALBEREL.Atlas.Visualization.Config
{
	/// <summary>
	/// Configuration wizard: the first branch and its dial parameters
	/// </summary>
	[Serializable]
	public class CFGWizardSetupSession_BranchSettings
	{
		public string BranchName { get; set; }

		/// <summary>
		/// The dial parameters are nullable: null stands for no value, which zero could not
		/// express, since zero may itself be a valid entry.
		/// </summary>
		public int? CountryCode { get; set; }

		public int? AreaCode { get; set; }

		/// <summary>
		/// PBX number
		/// </summary>
		public int? HomeNumber { get; set; }

		/// <summary>
		/// Length of internal numbers (telephony)
		/// </summary>
		public int? InternalCnoLength { get; set; }

		/// <summary>
		/// Length of internal numbers (fax and voicemail)
		/// </summary>
		public int? InternalCnoLengthFaxVoicemail { get; set; }

		/// <summary>
		/// Trunk access code
		/// </summary>
		public int? TrkAccessCode { get; set; }
	}
}
