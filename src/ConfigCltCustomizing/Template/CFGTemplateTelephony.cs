using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Visualization.Config.Template
{
	/// <summary>
	/// Parameter des Vorlagenteils Telefonie (AnyDevice, Konferenzen, Softphone, Benachrichtigung, Journal, TURN-Server)
	/// </summary>
	[Serializable]
	public class CFGTemplateTelephony : CFGTemplateBase
	{
		#region Constructors

		/// <param name="a_conferencingAvailable">Konferenzen sind auf dem Server möglich</param>
		/// <param name="a_conferencingSIPGateways">Die für Konferenzen freigegebenen Gateways (mit ihren Einwahlnummern)</param>
		/// <param name="a_turnServers">Die TURN-Server</param>
		/// <param name="a_mobileAvailable">Der mobile Client ist in der Client-Vorlage der Gruppe freigegeben</param>
		/// <param name="a_guidClient">GUID der Client-Vorlage der Gruppe</param>
		public CFGTemplateTelephony(bool a_conferencingAvailable, List<ATVisualListItem> a_conferencingSIPGateways, List<ATVisualListItem> a_turnServers, bool a_mobileAvailable, ATGuid a_guidClient)
		{
			ConferencingAvailable = a_conferencingAvailable;
			ConferencingSIPGateways = a_conferencingSIPGateways ?? new List<ATVisualListItem>();
			TurnServers = a_turnServers ?? new List<ATVisualListItem>();
			MobileAvailable = a_mobileAvailable;
			GuidClient = a_guidClient;
		}
		#endregion

		#region Public Properties

		public bool ConferencingAvailable { get; private set; }

		public List<ATVisualListItem> ConferencingSIPGateways { get; private set; }

		public List<ATVisualListItem> TurnServers { get; private set; }

		public bool MobileAvailable { get; private set; }

		public ATGuid GuidClient { get; private set; }

		public bool AnyDeviceAllowHomeOfficeNumber { get; set; }

		public bool AnyDeviceAllowMobileTelephoneNumber { get; set; }

		public bool AnyDeviceAllowTelephoneNumber { get; set; }

		public bool AnyDeviceAllowUserDefinedNumber { get; set; }

		public bool AnyDeviceEnabled { get; set; }

		/// <summary>
		/// Tage, nach denen Journaleinträge archiviert werden
		/// </summary>
		public int ArchiveJournalInterval { get; set; }

		/// <summary>
		/// Einwahlnummern, die die Vorlage statt der des Gateways setzt (Sprache, Nummer)
		/// </summary>
		public Dictionary<string, string> ConferencingDialInOverrides { get; set; } = new Dictionary<string, string>();

		public bool ConferencingEnabled { get; set; }

		/// <summary>
		/// GUID des Konferenz-Gateways
		/// </summary>
		public string ConferencingSIPGateway { get; set; }

		public bool NotificationDeactivatedForInternalCalls { get; set; }

		public bool NotificationDeactivatedForPickedUpCalls { get; set; }

		public bool NotificationEMail { get; set; }

		public bool ShowSoftphoneMobileInAdminUi { get; set; }

		public bool SoftphoneEnabled { get; set; }

		public bool SoftphoneMobileEnabled { get; set; }

		/// <summary>
		/// GUID des TURN-Servers
		/// </summary>
		public string TurnServer { get; set; }

		public bool TurnServerEnabled { get; set; }
		#endregion
	}
}
