using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Visualization.Config.Template
{
	/// <summary>
	/// Parameters of the template part telephony (AnyDevice, conferences, softphone, notification, journal, TURN servers)
	/// </summary>
	[Serializable]
	public class CFGTemplateTelephony : CFGTemplateBase
	{
		#region Constructors

		/// <param name="a_conferencingAvailable">Conferences are possible on the server</param>
		/// <param name="a_conferencingSIPGateways">The gateways enabled for conferences (with their dial-in numbers)</param>
		/// <param name="a_turnServers">The TURN servers</param>
		/// <param name="a_mobileAvailable">The mobile client is enabled in the group's client template</param>
		/// <param name="a_guidClient">GUID of the group's client template</param>
		public CFGTemplateTelephony(bool a_conferencingAvailable, List<ATVisualListItem> a_conferencingSIPGateways, List<ATVisualListItem> a_turnServers, bool a_mobileAvailable, ATGuid a_guidClient)
		{
			ConferencingAvailable = a_conferencingAvailable;
			// Null lists become empty lists, so both gateway and TURN lists are never null. The
			// lists themselves stay mutable for callers.
			ConferencingSIPGateways = a_conferencingSIPGateways ?? new List<ATVisualListItem>();
			TurnServers = a_turnServers ?? new List<ATVisualListItem>();
			MobileAvailable = a_mobileAvailable;
			GuidClient = a_guidClient;
		}
		#endregion

		#region Public Properties

		/// <summary>
		/// Fixed at construction and describes the server. ConferencingEnabled is the template's
		/// own settable switch, and neither property checks the other.
		/// </summary>
		public bool ConferencingAvailable { get; private set; }

		public List<ATVisualListItem> ConferencingSIPGateways { get; private set; }

		public List<ATVisualListItem> TurnServers { get; private set; }

		/// <summary>
		/// Fixed at construction from the client template. SoftphoneMobileEnabled is set separately
		/// and is not tied to this value here.
		/// </summary>
		public bool MobileAvailable { get; private set; }

		public ATGuid GuidClient { get; private set; }

		public bool AnyDeviceAllowHomeOfficeNumber { get; set; }

		public bool AnyDeviceAllowMobileTelephoneNumber { get; set; }

		public bool AnyDeviceAllowTelephoneNumber { get; set; }

		public bool AnyDeviceAllowUserDefinedNumber { get; set; }

		public bool AnyDeviceEnabled { get; set; }

		/// <summary>
		/// Days after which journal entries are archived
		/// </summary>
		public int ArchiveJournalInterval { get; set; }

		/// <summary>
		/// Dial-in numbers the template sets instead of the gateway's (language, number)
		/// </summary>
		public Dictionary<string, string> ConferencingDialInOverrides { get; set; } = new Dictionary<string, string>();

		public bool ConferencingEnabled { get; set; }

		/// <summary>
		/// GUID of the conference gateway
		/// </summary>
		public string ConferencingSIPGateway { get; set; }

		public bool NotificationDeactivatedForInternalCalls { get; set; }

		public bool NotificationDeactivatedForPickedUpCalls { get; set; }

		public bool NotificationEMail { get; set; }

		public bool ShowSoftphoneMobileInAdminUi { get; set; }

		public bool SoftphoneEnabled { get; set; }

		public bool SoftphoneMobileEnabled { get; set; }

		/// <summary>
		/// GUID of the TURN server
		/// </summary>
		public string TurnServer { get; set; }

		/// <summary>
		/// Stored independently of the TurnServer GUID; a server can be set while this is false.
		/// </summary>
		public bool TurnServerEnabled { get; set; }
		#endregion
	}
}
