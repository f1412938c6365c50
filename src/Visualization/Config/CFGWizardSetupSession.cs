using System;

namespace CALBEREL.Atlas.Visualization.Config
{
	/// <summary>
	/// The data of the configuration wizard: the server's defaults for the wizard and
	/// the administrator's input that SetConfigurationAssistentDatas applies.
	/// </summary>
	[Serializable]
	public class CFGWizardSetupSession
	{
		#region constructor/destructor

		/// <summary>
		/// Every section gets an empty object, so callers, and the other constructor, can set
		/// section fields without null checks.
		/// </summary>
		public CFGWizardSetupSession()
		{
			BranchSettings = new CFGWizardSetupSession_BranchSettings();
			ServerSettings = new CFGWizardSetupSession_ServerSettings();
			EMailServerSettings = new CFGWizardSetupSession_EMailServerSettings();
			FixNetPBXSettings = new CFGWizardSetupSession_FixNetPBXSettings();
			ADSettings = new CFGWizardSetupSession_ADSettings();
		}

		/// <summary>
		/// The server's defaults for the wizard
		/// </summary>
		/// <param name="a_isEssentialsProduct">The installed product is Essentials</param>
		/// <param name="a_hardwareId">Hardware ID of the server (for the license)</param>
		/// <param name="a_installedUserManagement">User management feature installed</param>
		/// <param name="a_installedAvalancheCore">Avalanche feature installed</param>
		/// <param name="a_installedManagerCore">Manager feature installed</param>
		/// <param name="a_areaCode">Area code of the default dial parameters</param>
		/// <param name="a_countryCode">Country code of the default dial parameters</param>
		/// <param name="a_homeNumber">PBX number of the default dial parameters</param>
		/// <param name="a_internalCnoLength">Length of internal numbers of the default dial parameters</param>
		/// <param name="a_internalCnoLengthFaxVoicemail">Length of internal numbers of the UM ISDN gateway</param>
		/// <param name="a_trkAccessCode">Trunk access code of the default dial parameters</param>
		/// <param name="a_xmppDomain">XMPP domain (default)</param>
		public CFGWizardSetupSession(bool a_isEssentialsProduct, string a_hardwareId,
									 bool a_installedUserManagement, bool a_installedAvalancheCore, bool a_installedManagerCore,
									 int? a_areaCode, int? a_countryCode, int? a_homeNumber,
									 int? a_internalCnoLength, int? a_internalCnoLengthFaxVoicemail, int? a_trkAccessCode,
									 string a_xmppDomain)
			: this()
		{
			// This runs after this(), so the sections already exist and can be written below.
			IsEssentialsProduct = a_isEssentialsProduct;
			HardwareId = a_hardwareId;
			InstalledUserManagement = a_installedUserManagement;
			InstalledAvalancheCore = a_installedAvalancheCore;
			InstalledManagerCore = a_installedManagerCore;

			// Null dial parameters stay null; no defaults are filled in here, so the wizard sees
			// exactly what the server knew.
			BranchSettings.AreaCode = a_areaCode;
			BranchSettings.CountryCode = a_countryCode;
			BranchSettings.HomeNumber = a_homeNumber;
			BranchSettings.InternalCnoLength = a_internalCnoLength;
			BranchSettings.InternalCnoLengthFaxVoicemail = a_internalCnoLengthFaxVoicemail;
			BranchSettings.TrkAccessCode = a_trkAccessCode;

			// The XMPP domain is the only AD default from the server. The server, mail and PBX
			// sections keep their empty defaults for the administrator's input.
			ADSettings.XmppDomain = a_xmppDomain;
		}

		#endregion constructor/destructor

		#region public attributes

		public bool IsEssentialsProduct { get; set; }

		/// <summary>
		/// Passed through unchecked and may be null.
		/// </summary>
		public string HardwareId { get; set; }

		public bool InstalledUserManagement { get; set; }

		public bool InstalledAvalancheCore { get; set; }

		public bool InstalledManagerCore { get; set; }

		/// <summary>
		/// First branch: name and dial parameters
		/// </summary>
		public CFGWizardSetupSession_BranchSettings BranchSettings { get; set; }

		/// <summary>
		/// Languages, license file and functions of the server
		/// </summary>
		public CFGWizardSetupSession_ServerSettings ServerSettings { get; set; }

		/// <summary>
		/// External mail server
		/// </summary>
		public CFGWizardSetupSession_EMailServerSettings EMailServerSettings { get; set; }

		/// <summary>
		/// The fixed-network PBX
		/// </summary>
		public CFGWizardSetupSession_FixNetPBXSettings FixNetPBXSettings { get; set; }

		/// <summary>
		/// Active Directory and XMPP domain
		/// </summary>
		public CFGWizardSetupSession_ADSettings ADSettings { get; set; }

		#endregion public attributes
	}
}
