using System;
using CALBEREL.Atlas.Telephony.Config;
using CALBEREL.Atlas.Visualization.Config.Telephony;

namespace CALBEREL.Atlas.Visualization.Config
{
	/// <summary>
	/// Configuration wizard: the fixed-network PBX. PBXType is the choice in the wizard
	/// (0 = no PBX), which GetPBXTypeMapping maps to the PBX's configuration kind.
	/// </summary>
	[Serializable]
	public class CFGWizardSetupSession_FixNetPBXSettings
	{
		/// <summary>
		/// 0 means no PBX; every other value is cast to ATTPBXType by GetPBXTypeMapping.
		/// </summary>
		public int PBXType { get; set; }

		/// <summary>
		/// Host and port start empty; User and Pwd start null.
		/// </summary>
		public string HostIPAddress { get; set; } = string.Empty;

		public string Port { get; set; } = string.Empty;

		public string User { get; set; }

		public string Pwd { get; set; }

		/// <summary>
		/// Name of the switch (Avaya)
		/// </summary>
		public string SwitchName { get; set; }

		public string AXLIPAddress { get; set; }

		public string AXLUsername { get; set; }

		public string AXLPassword { get; set; }

		public bool AXLSSL { get; set; }

		public bool SIPProxySecure { get; set; }

		/// <summary>
		/// The configuration kind of a PBX of the type, as the telephony configuration knows it
		/// </summary>
		public ATTPBXConfig GetPBXTypeMapping(int a_pbxType)
		{
			// The int is cast straight to the enum; a value without a matching ATTPBXType member
			// is passed on unchecked.
			return ConfigVisTelephonyServices.GetTelephonyConfigManager().PBXManager.PBXTypeToPBXConfig((ATTPBXType)a_pbxType);
		}
	}
}
