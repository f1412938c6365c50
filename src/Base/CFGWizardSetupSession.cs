using System;

namespace CALBEREL.Atlas.Visualization.Config
{
	/// <summary>
	/// Die Daten des Konfigurationsassistenten: die Vorgaben des Servers für den Assistenten und
	/// die Eingaben des Administrators, die SetConfigurationAssistentDatas übernimmt.
	/// </summary>
	[Serializable]
	public class CFGWizardSetupSession
	{
		#region constructor/destructor

		public CFGWizardSetupSession()
		{
			BranchSettings = new CFGWizardSetupSession_BranchSettings();
			ServerSettings = new CFGWizardSetupSession_ServerSettings();
			EMailServerSettings = new CFGWizardSetupSession_EMailServerSettings();
			FixNetPBXSettings = new CFGWizardSetupSession_FixNetPBXSettings();
			ADSettings = new CFGWizardSetupSession_ADSettings();
		}

		/// <summary>
		/// Vorgaben des Servers für den Assistenten
		/// </summary>
		/// <param name="a_isEssentialsProduct">Das installierte Produkt ist Essentials</param>
		/// <param name="a_hardwareId">Hardware-ID des Servers (für die Lizenz)</param>
		/// <param name="a_installedUserManagement">Feature Benutzerverwaltung installiert</param>
		/// <param name="a_installedAvalancheCore">Feature Avalanche installiert</param>
		/// <param name="a_installedManagerCore">Feature Manager installiert</param>
		/// <param name="a_areaCode">Ortsvorwahl der Standard-Wählparameter</param>
		/// <param name="a_countryCode">Landesvorwahl der Standard-Wählparameter</param>
		/// <param name="a_homeNumber">Anlagenrufnummer der Standard-Wählparameter</param>
		/// <param name="a_internalCnoLength">Länge der internen Rufnummern der Standard-Wählparameter</param>
		/// <param name="a_internalCnoLengthFaxVoicemail">Länge der internen Rufnummern des UM-ISDN-Gateways</param>
		/// <param name="a_trkAccessCode">Amtsholung der Standard-Wählparameter</param>
		/// <param name="a_xmppDomain">XMPP-Domäne (Vorgabe)</param>
		public CFGWizardSetupSession(bool a_isEssentialsProduct, string a_hardwareId,
									 bool a_installedUserManagement, bool a_installedAvalancheCore, bool a_installedManagerCore,
									 int? a_areaCode, int? a_countryCode, int? a_homeNumber,
									 int? a_internalCnoLength, int? a_internalCnoLengthFaxVoicemail, int? a_trkAccessCode,
									 string a_xmppDomain)
			: this()
		{
			IsEssentialsProduct = a_isEssentialsProduct;
			HardwareId = a_hardwareId;
			InstalledUserManagement = a_installedUserManagement;
			InstalledAvalancheCore = a_installedAvalancheCore;
			InstalledManagerCore = a_installedManagerCore;

			BranchSettings.AreaCode = a_areaCode;
			BranchSettings.CountryCode = a_countryCode;
			BranchSettings.HomeNumber = a_homeNumber;
			BranchSettings.InternalCnoLength = a_internalCnoLength;
			BranchSettings.InternalCnoLengthFaxVoicemail = a_internalCnoLengthFaxVoicemail;
			BranchSettings.TrkAccessCode = a_trkAccessCode;

			ADSettings.XmppDomain = a_xmppDomain;
		}

		#endregion constructor/destructor

		#region public attributes

		public bool IsEssentialsProduct { get; set; }

		public string HardwareId { get; set; }

		public bool InstalledUserManagement { get; set; }

		public bool InstalledAvalancheCore { get; set; }

		public bool InstalledManagerCore { get; set; }

		/// <summary>
		/// Erster Standort: Name und Wählparameter
		/// </summary>
		public CFGWizardSetupSession_BranchSettings BranchSettings { get; set; }

		/// <summary>
		/// Sprachen, Lizenzdatei und Funktionen des Servers
		/// </summary>
		public CFGWizardSetupSession_ServerSettings ServerSettings { get; set; }

		/// <summary>
		/// Externer Mailserver
		/// </summary>
		public CFGWizardSetupSession_EMailServerSettings EMailServerSettings { get; set; }

		/// <summary>
		/// Die Festnetz-TK-Anlage
		/// </summary>
		public CFGWizardSetupSession_FixNetPBXSettings FixNetPBXSettings { get; set; }

		/// <summary>
		/// Active Directory und XMPP-Domäne
		/// </summary>
		public CFGWizardSetupSession_ADSettings ADSettings { get; set; }

		#endregion public attributes
	}
}
