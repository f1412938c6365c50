using System;
using CALBEREL.Atlas.Telephony.Config;
using CALBEREL.Atlas.Visualization.Config.Telephony;

namespace CALBEREL.Atlas.Visualization.Config
{
	/// <summary>
	/// Konfigurationsassistent: die Festnetz-TK-Anlage. PBXType ist die Auswahl im Assistenten
	/// (0 = keine Anlage), die GetPBXTypeMapping auf die Konfigurationsart der Anlage abbildet.
	/// </summary>
	[Serializable]
	public class CFGWizardSetupSession_FixNetPBXSettings
	{
		public int PBXType { get; set; }

		public string HostIPAddress { get; set; } = string.Empty;

		public string Port { get; set; } = string.Empty;

		public string User { get; set; }

		public string Pwd { get; set; }

		/// <summary>
		/// Name des Switches (Avaya)
		/// </summary>
		public string SwitchName { get; set; }

		public string AXLIPAddress { get; set; }

		public string AXLUsername { get; set; }

		public string AXLPassword { get; set; }

		public bool AXLSSL { get; set; }

		public bool SIPProxySecure { get; set; }

		/// <summary>
		/// Die Konfigurationsart einer Anlage des Typs, wie sie die Telefonie-Konfiguration kennt
		/// </summary>
		public ATTPBXConfig GetPBXTypeMapping(int a_pbxType)
		{
			return ConfigVisTelephonyServices.GetTelephonyConfigManager().PBXManager.PBXTypeToPBXConfig((ATTPBXType)a_pbxType);
		}
	}
}
