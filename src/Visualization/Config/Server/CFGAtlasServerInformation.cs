using System;
using System.Collections.Generic;
using CALBEREL.Atlas.Config;

namespace CALBEREL.Atlas.Visualization.Config.Server
{
	/// <summary>
	/// Information about the server for the admin client (features, warnings, security notes)
	/// </summary>
	[Serializable]
	public class CFGAtlasServerInformation : ATVisualParamObject
	{
		#region public attributes

		/// <summary>
		/// Who runs the installation
		/// </summary>
		public ATInstallationControlMode ControlMode { get; set; }

		/// <summary>
		/// These flags are plain settable values; nothing in this class derives them from other
		/// properties.
		/// </summary>
		public bool HasFeatureAnalytics { get; set; }

		/// <summary>
		/// Like HasFeatureAnalytics, this is filled in by whoever builds the object for the admin
		/// client.
		/// </summary>
		public bool HasFeatureConference_AnyDevice { get; set; }

		/// <summary>
		/// The current warnings of the health manager
		/// </summary>
		public List<string> HealthManagerWarnings { get; set; } = new List<string>();

		/// <summary>
		/// There is a superadmin with an e-mail address (for resetting the password)
		/// </summary>
		public bool SuperadminWithEMailExists { get; set; }

		/// <summary>
		/// The admin account's password is still the default password
		/// </summary>
		public bool AdminPasswortIsDefault { get; set; }

		/// <summary>
		/// The system ID the license package is bound to
		/// </summary>
		public string ComputerIdentifier { get; set; }

		#endregion public attributes
	}
}
