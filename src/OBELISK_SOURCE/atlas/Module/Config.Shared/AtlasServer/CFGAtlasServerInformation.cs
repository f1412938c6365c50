using System;
using System.Collections.Generic;
using CALBEREL.Atlas.Config;

namespace CALBEREL.Atlas.Visualization.Config.Server
{
	/// <summary>
	/// Informationen über den Server für den Admin-Client (Features, Warnungen, Sicherheitshinweise)
	/// </summary>
	[Serializable]
	public class CFGAtlasServerInformation : ATVisualParamObject
	{
		#region public attributes

		/// <summary>
		/// Wer die Installation betreibt
		/// </summary>
		public ATInstallationControlMode ControlMode { get; set; }

		public bool HasFeatureAnalytics { get; set; }

		public bool HasFeatureConference_AnyDevice { get; set; }

		/// <summary>
		/// Die aktuellen Warnungen des Health-Managers
		/// </summary>
		public List<string> HealthManagerWarnings { get; set; } = new List<string>();

		/// <summary>
		/// Es gibt einen Superadmin mit E-Mail-Adresse (für das Zurücksetzen des Kennworts)
		/// </summary>
		public bool SuperadminWithEMailExists { get; set; }

		/// <summary>
		/// Das Kennwort des Admin-Kontos ist noch das Standardkennwort
		/// </summary>
		public bool AdminPasswortIsDefault { get; set; }

		/// <summary>
		/// Die System-ID, an die das Lizenzpaket gebunden ist
		/// </summary>
		public string ComputerIdentifier { get; set; }

		#endregion public attributes
	}
}
