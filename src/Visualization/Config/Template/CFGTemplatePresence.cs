/*
 * Holds the presence part of a template. It covers the presence profiles and appointment statuses
 * the client edits, calendar sync, profiles activated automatically on app start, app quit and
 * user inactivity, and presence sync with Skype for Business and Microsoft Teams. The constructor
 * stores the lists the client chooses from, replacing each null with an empty one. It then builds
 * four id-to-name profile lists from AdminPatterns through CreateProfileList. Changes are detected
 * by comparing JSON strings: the edited profiles against a private snapshot, and the edited
 * appointment statuses against AvailableAppointmentStatusList.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using CALBEREL.Atlas.Visualization.Config.Graph;
using Newtonsoft.Json;

namespace CALBEREL.Atlas.Visualization.Config.Template {

	/// <summary>
	/// Parameter des Vorlagenteils Präsenz: Präsenzprofile, Terminstatus, Kalenderabgleich,
	/// automatische Profile und der Abgleich mit Skype for Business und Microsoft Teams.
	/// </summary>
	[Serializable]
	public class CFGTemplatePresence : CFGTemplateBase {
		#region Types & Literals

		/// <summary>
		/// Wie eine Vorgabe für den Benutzer gilt
		/// </summary>
		public enum DefaultsModes {
			/// <summary>Vorgabe, der Benutzer kann sie ändern</summary>
			UserSettable,
			/// <summary>Vorgabe, schreibgeschützt</summary>
			ReadOnly,
		}

		/// <summary>
		/// Namen der Felder
		/// </summary>
		public static class Literals {
			/// <summary>
			/// Each constant equals the name of the property it stands for, including the inherited
			/// Name and Description. Renaming a property means changing its constant as well.
			/// </summary>
			public const string AllowAddProfileTemplates = "AllowAddProfileTemplates";
			public const string AllowClientSideOffice365Sync = "AllowClientSideOffice365Sync";
			public const string AlwaysUseDefaultProfileTemplate = "AlwaysUseDefaultProfileTemplate";
			public const string AutomaticActivationOnAppQuitDefaultsMode = "AutomaticActivationOnAppQuitDefaultsMode";
			public const string AutomaticActivationOnAppStartDefaultsMode = "AutomaticActivationOnAppStartDefaultsMode";
			public const string AutomaticActivationOnUserInactivityDefaultsMode = "AutomaticActivationOnUserInactivityDefaultsMode";
			public const string AutomaticCalendarSyncDefaultsMode = "AutomaticCalendarSyncDefaultsMode";
			public const string AutomaticCalendarSyncEnabled = "AutomaticCalendarSyncEnabled";
			public const string AutomaticMsTeamsPresenceSyncDefaultsMode = "AutomaticMsTeamsPresenceSyncDefaultsMode";
			public const string AutomaticPresenceProfileActivationOnAppQuit = "AutomaticPresenceProfileActivationOnAppQuit";
			public const string AutomaticPresenceProfileActivationOnAppStart = "AutomaticPresenceProfileActivationOnAppStart";
			public const string AutomaticPresenceProfileActivationOnUserInactivity = "AutomaticPresenceProfileActivationOnUserInactivity";
			public const string AutomaticSkypePresenceSyncDefaultsMode = "AutomaticSkypePresenceSyncDefaultsMode";
			public const string CompatibilityEnabled = "CompatibilityEnabled";
			public const string DefaultProfileTemplate = "DefaultProfileTemplate";
			public const string Description = "Description";
			public const string GraphApplicationForOffice365 = "GraphApplicationForOffice365";
			public const string MsTeamsNoSync = "MsTeamsNoSync";
			public const string MsTeamsRememberAccount = "MsTeamsRememberAccount";
			public const string MsTeamsSyncByTelephoneAndPresenceStatus = "MsTeamsSyncByTelephoneAndPresenceStatus";
			public const string MsTeamsSyncByTelephoneStatus = "MsTeamsSyncByTelephoneStatus";
			public const string Name = "Name";
			public const string NoSyncPresenceWithSkype = "NoSyncPresenceWithSkype";
			public const string PresenceProfileOnAppQuit = "PresenceProfileOnAppQuit";
			public const string PresenceProfileOnAppStart = "PresenceProfileOnAppStart";
			public const string PresenceProfileOnUserInactivity = "PresenceProfileOnUserInactivity";
			public const string ResetUserChanges = "ResetUserChanges";
			public const string SetInactiveAfter = "SetInactiveAfter";
			public const string SetInactiveWhenConsoleLocked = "SetInactiveWhenConsoleLocked";
			public const string SkypeForBusinessPresenceSyncBidirectional = "SkypeForBusinessPresenceSyncBidirectional";
			public const string SkypeForBusinessPresenceSyncMethodByLocal = "SkypeForBusinessPresenceSyncMethodByLocal";
			public const string SkypeForBusinessPresenceSyncMethodByServer = "SkypeForBusinessPresenceSyncMethodByServer";
			public const string SyncAppointmentsByCategory = "SyncAppointmentsByCategory";
			public const string SyncAppointmentsByCategoryOrStatus = "SyncAppointmentsByCategoryOrStatus";
			public const string SyncByTelephoneAndPresenceStatus = "SyncByTelephoneAndPresenceStatus";
			public const string SyncByTelephoneStatus = "SyncByTelephoneStatus";
			public const string SyncCalendarModeByClient = "SyncCalendarModeByClient";
			public const string SyncCalendarModeByServer = "SyncCalendarModeByServer";
			public const string SyncPrefetch = "SyncPrefetch";
			public const string UseSubjectAsTeamInfo = "UseSubjectAsTeamInfo";
		}
		#endregion // Types & Literals

		#region Fields

		/// <summary>
		/// Snapshot of the profiles as stored. Its only reader here is AdminPatternsChanged, and it
		/// has no public accessor.
		/// </summary>
		private readonly CFGTemplatePresencePresenceProfiles m_adminPatternsOriginal;

		#endregion // Fields

		#region Constructors

		/// <param name="a_adminPatterns">Die Präsenzprofile der Vorlage, die der Client bearbeitet</param>
		/// <param name="a_adminPatternsOriginal">Die Präsenzprofile, wie sie gespeichert sind (zum Vergleich)</param>
		/// <param name="a_availableAppointmentStatusList">Die Terminstatus, wie sie gespeichert sind (zum Vergleich)</param>
		/// <param name="a_appointmentStatusList">Die Terminstatus der Vorlage, die der Client bearbeitet</param>
		/// <param name="a_defaultsModes">Wählbare Vorgabearten (DefaultsModes, Anzeigename)</param>
		/// <param name="a_forwardingTypes">Die Arten der Rufumleitung (Art, Beschreibung)</param>
		/// <param name="a_readOnlyItems">Die Teile eines Profils, die schreibgeschützt werden können</param>
		/// <param name="a_localization">Texte für den Client (Ids_*, Text)</param>
		/// <param name="a_isPresenceSyncSkypeEnabled">Der Abgleich mit Skype for Business ist eingerichtet (null: unbekannt)</param>
		/// <param name="a_defaultsStatusTextList">Die vorgegebenen Statustexte</param>
		/// <param name="a_graphApplications">Die Graph-Apps für den Office-365-Abgleich im Client</param>
		public CFGTemplatePresence(CFGTemplatePresencePresenceProfiles a_adminPatterns, CFGTemplatePresencePresenceProfiles a_adminPatternsOriginal,
			CFGTemplatePresenceAppointmentStatusList a_availableAppointmentStatusList, CFGTemplatePresenceAppointmentStatusList a_appointmentStatusList,
			ListDictionary a_defaultsModes, ListDictionary a_forwardingTypes, uint a_readOnlyItems, ListDictionary a_localization,
			bool? a_isPresenceSyncSkypeEnabled, List<string> a_defaultsStatusTextList, List<CFGGraphApp> a_graphApplications){
			// Null arguments become empty collections, so every list property is non-null after
			// construction and CreateProfileList below always has a list to iterate.
			AdminPatterns = a_adminPatterns ?? new CFGTemplatePresencePresenceProfiles();
			m_adminPatternsOriginal = a_adminPatternsOriginal ?? new CFGTemplatePresencePresenceProfiles();
			AvailableAppointmentStatusList = a_availableAppointmentStatusList ?? new CFGTemplatePresenceAppointmentStatusList();
			AppointmentStatusList = a_appointmentStatusList ?? new CFGTemplatePresenceAppointmentStatusList();
			DefaultsModesList = a_defaultsModes ?? new ListDictionary();
			ForwardingTypes = a_forwardingTypes ?? new ListDictionary();
			ReadOnlyItems = a_readOnlyItems;
			Localization = a_localization ?? new ListDictionary();
			// Unknown (null) and false both end up false, so the two cannot be told apart later.
			IsPresenceSyncSkypeEnabled = a_isPresenceSyncSkypeEnabled ?? false;
			DefaultsStatusTextList = a_defaultsStatusTextList ?? new List<string>();
			GraphApplications = a_graphApplications ?? new List<CFGGraphApp>();

			// Die Profile, die als Vorgabe und für die automatischen Profile wählbar sind
			DefaultProfileTemplates = CreateProfileList();
			// These calls must come after AdminPatterns is set, because CreateProfileList reads
			// it. Each call builds a new ListDictionary, so the four lists start with equal
			// entries but are separate objects. Later edits to AdminPatterns do not reach them.
			PresenceProfilesOnAppQuit = CreateProfileList();
			PresenceProfilesOnAppStart = CreateProfileList();
			PresenceProfilesOnUserInactivity = CreateProfileList();
		}
		#endregion // Constructors

		#region Properties - lists and state

		public CFGTemplatePresencePresenceProfiles AdminPatterns { get; private set; }

		public CFGTemplatePresenceAppointmentStatusList AvailableAppointmentStatusList { get; private set; }

		public CFGTemplatePresenceAppointmentStatusList AppointmentStatusList { get; private set; }

		/// <summary>
		/// Der Client hat an den Präsenzprofilen etwas geändert
		/// </summary>
		[JsonIgnore]
		public bool AdminPatternsChanged {
			// Serializes both profile sets with Json.NET and compares the strings. Any difference
			// in what Json.NET writes counts as a change. The serialization is redone on every
			// read.
			get { return JsonConvert.SerializeObject(AdminPatterns) != JsonConvert.SerializeObject(m_adminPatternsOriginal); }
		}

		/// <summary>
		/// Der Client hat an den Terminstatus etwas geändert
		/// </summary>
		[JsonIgnore]
		public bool AppointmentStatusListChanged {
			// Same string comparison, with AvailableAppointmentStatusList as the stored baseline.
			// The profiles, by contrast, compare against a private snapshot.
			get { return JsonConvert.SerializeObject(AppointmentStatusList) != JsonConvert.SerializeObject(AvailableAppointmentStatusList); }
		}

		public ListDictionary DefaultsModesList { get; private set; }

		public ListDictionary ForwardingTypes { get; private set; }

		public uint ReadOnlyItems { get; private set; }

		public ListDictionary Localization { get; private set; }

		public bool IsPresenceSyncSkypeEnabled { get; private set; }

		public List<string> DefaultsStatusTextList { get; private set; }

		public List<CFGGraphApp> GraphApplications { get; private set; }

		/// <summary>
		/// Die gewählte Graph-App für den Office-365-Abgleich; null, wenn keine gewählt ist
		/// </summary>
		[JsonIgnore]
		public CFGGraphApp SelectedGraphApplicationForOffice365 {
			// Returns the first app whose AppId equals the stored id, in list order. With the
			// initial empty id, or an id not in the list, the result is null.
			get { return GraphApplications.FirstOrDefault(a => a.AppId == GraphApplicationForOffice365); }
		}

		/// <summary>
		/// Wählbare Profile (Profil-ID, Name)
		/// </summary>
		public ListDictionary DefaultProfileTemplates { get; private set; }

		public ListDictionary PresenceProfilesOnAppQuit { get; private set; }

		public ListDictionary PresenceProfilesOnAppStart { get; private set; }

		public ListDictionary PresenceProfilesOnUserInactivity { get; private set; }

		#endregion // Properties - lists and state

		#region Properties - profiles and status

		public bool AllowAddProfileTemplates { get; set; }

		public bool DeleteUserCreatedProfiles { get; set; }

		public bool ResetUserChanges { get; set; }

		public bool CompatibilityEnabled { get; set; }

		#endregion // Properties - profiles and status

		#region Properties - calendar

		public bool AutomaticCalendarSyncEnabled { get; set; }

		public DefaultsModes AutomaticCalendarSyncDefaultsMode { get; set; }

		/// <summary>
		/// SyncCalendarModeByServer and SyncCalendarModeByClient are independent flags, and nothing
		/// here keeps exactly one of them true.
		/// </summary>
		public bool SyncCalendarModeByServer { get; set; }

		public bool SyncCalendarModeByClient { get; set; }

		/// <summary>
		/// Kept apart from GraphApplicationForOffice365, so turning client-side sync off leaves the
		/// chosen app id unchanged.
		/// </summary>
		public bool AllowClientSideOffice365Sync { get; set; }

		/// <summary>
		/// Client-ID der Graph-App für den Office-365-Abgleich
		/// </summary>
		public string GraphApplicationForOffice365 { get; set; } = string.Empty;

		/// <summary>
		/// Profil-ID des Profils für Termine
		/// </summary>
		public string DefaultProfileTemplate { get; set; } = ATGuid.Empty.ToString();

		public bool AlwaysUseDefaultProfileTemplate { get; set; }

		public bool SyncAppointmentsByCategory { get; set; }

		public bool SyncAppointmentsByCategoryOrStatus { get; set; }

		/// <summary>
		/// Tage, die der Abgleich vorausliest
		/// </summary>
		public int SyncPrefetch { get; set; }

		public bool UseSubjectAsTeamInfo { get; set; }

		#endregion // Properties - calendar

		#region Properties - automatic profiles

		/// <summary>
		/// Each automatic activation has three parts: this on/off flag, a DefaultsModes value and a
		/// profile id stored as text in the matching PresenceProfileOn* property.
		/// </summary>
		public bool AutomaticPresenceProfileActivationOnAppQuit { get; set; }

		public bool AutomaticPresenceProfileActivationOnAppStart { get; set; }

		public bool AutomaticPresenceProfileActivationOnUserInactivity { get; set; }

		public DefaultsModes AutomaticActivationOnAppQuitDefaultsMode { get; set; }

		public DefaultsModes AutomaticActivationOnAppStartDefaultsMode { get; set; }

		public DefaultsModes AutomaticActivationOnUserInactivityDefaultsMode { get; set; }

		/// <summary>
		/// Starts as the string form of ATGuid.Empty. Nothing here checks that it is a key in
		/// PresenceProfilesOnAppQuit.
		/// </summary>
		public string PresenceProfileOnAppQuit { get; set; } = ATGuid.Empty.ToString();

		public string PresenceProfileOnAppStart { get; set; } = ATGuid.Empty.ToString();

		public string PresenceProfileOnUserInactivity { get; set; } = ATGuid.Empty.ToString();

		/// <summary>
		/// Minuten ohne Eingabe, nach denen das Profil für Inaktivität gilt
		/// </summary>
		public int SetInactiveAfter { get; set; }

		public bool SetInactiveWhenConsoleLocked { get; set; }

		#endregion // Properties - automatic profiles

		#region Properties - Skype for Business and Teams

		/// <summary>
		/// The Skype choices (no sync, by telephone status, by telephone and presence status) are
		/// separate flags, and nothing here keeps exactly one set.
		/// </summary>
		public bool NoSyncPresenceWithSkype { get; set; }

		public bool SyncByTelephoneAndPresenceStatus { get; set; }

		public bool SyncByTelephoneStatus { get; set; }

		/// <summary>
		/// Server and local sync method are likewise two independent flags.
		/// </summary>
		public bool SkypeForBusinessPresenceSyncMethodByServer { get; set; }

		public bool SkypeForBusinessPresenceSyncMethodByLocal { get; set; }

		public bool SkypeForBusinessPresenceSyncBidirectional { get; set; }

		public DefaultsModes AutomaticSkypePresenceSyncDefaultsMode { get; set; }

		/// <summary>
		/// The Teams choices follow the same pattern as Skype, with separate flags and no rule here
		/// that only one is set.
		/// </summary>
		public bool MsTeamsNoSync { get; set; }

		public bool MsTeamsSyncByTelephoneAndPresenceStatus { get; set; }

		public bool MsTeamsSyncByTelephoneStatus { get; set; }

		public bool MsTeamsRememberAccount { get; set; }

		public DefaultsModes AutomaticMsTeamsPresenceSyncDefaultsMode { get; set; }

		#endregion // Properties - Skype for Business and Teams

		#region Private instance methods

		/// <summary>
		/// Builds an id-to-name map of AdminPatterns in enumeration order. ListDictionary.Add
		/// throws on a duplicate key, so the Contains check keeps only the first profile with a
		/// given id. Example: profiles (A, Busy), (B, Away) and (A, Meeting) give A: Busy and B:
		/// Away, and the third profile is dropped.
		/// </summary>
		private ListDictionary CreateProfileList(){
			ListDictionary profiles = new ListDictionary();

			foreach(CFGTemplatePresencePresenceProfile profile in AdminPatterns){
				if(!profiles.Contains(profile.Id)){
					profiles.Add(profile.Id, profile.Name);
				}
			}

			return profiles;
		}

		#endregion // Private instance methods
	}
}
