using System;
using System.Collections.Specialized;

namespace CALBEREL.Atlas.Visualization.Config.Template {

	/// <summary>
	/// Ein Präsenzprofil einer Präsenzvorlage: der Status, den es setzt, die Rufumleitung und der Teamstatus-Text
	/// </summary>
	[Serializable]
	public class CFGTemplatePresencePresenceProfile : ATVisualParamObject {
		#region Literals

		/// <summary>
		/// Namen der Felder
		/// </summary>
		public static class Literals {
			/// <summary>
			/// Each value equals the name of the property it refers to. Renaming a property does
			/// not update these strings.
			/// </summary>
			public const string Active = "Active";
			public const string AppointmentStatusGuid = "AppointmentStatusGuid";
			public const string CallForwardingDefaultsMode = "CallForwardingDefaultsMode";
			public const string CallForwardingNumber = "CallForwardingNumber";
			public const string CallForwardingNumberTemplateMobile = "CallForwardingNumberTemplateMobile";
			public const string CallForwardingNumberTemplateOff = "CallForwardingNumberTemplateOff";
			public const string CallForwardingNumberTemplatePrivate = "CallForwardingNumberTemplatePrivate";
			public const string CallForwardingNumberTemplateVoicemailCompany = "CallForwardingNumberTemplateVoicemailCompany";
			public const string CallForwardingNumberTemplateVoicemailPrivate = "CallForwardingNumberTemplateVoicemailPrivate";
			public const string CallForwardingType = "CallForwardingType";
			public const string Name = "Name";
			public const string TeamStatusText = "TeamStatusText";
		}
		#endregion // Literals

		#region Constants

		/// <summary>
		/// Maske "ganzes Profil schreibgeschützt"
		/// </summary>
		private const uint ReadOnlyProfile = 0x01;

		/// <summary>
		/// Rufumleitungsart "keine Änderung": die Rufumleitung ist aus
		/// </summary>
		private const string ForwardingNoChange = "no_change";

		#endregion // Constants

		#region Constructors

		/// <summary>
		/// Values are stored as given. Only DefaultsModes and Localization are replaced when null.
		/// </summary>
		public CFGTemplatePresencePresenceProfile(string a_id, string a_name, bool a_active, bool a_default, bool a_readOnly, uint a_readOnlyItems,
			string a_appointmentStatusGuid, string a_appointmentStatusIconId, int a_appointmentStatusIndex, string a_appointmentStatusName,
			CFGTemplatePresence.DefaultsModes a_callForwardingDefaultsMode, string a_callForwardingTypeName, string a_callForwardingNumber,
			bool a_callForwardingNumberTemplateMobile, bool a_callForwardingNumberTemplateOff, bool a_callForwardingNumberTemplatePrivate,
			bool a_callForwardingNumberTemplateVoicemailCompany, bool a_callForwardingNumberTemplateVoicemailPrivate, string a_callForwardingType,
			string a_teamStatusText, ListDictionary a_defaultsModes, ListDictionary a_localization){
			Id = a_id;
			Name = a_name;
			Active = a_active;
			Default = a_default;
			ReadOnly = a_readOnly;
			ReadOnlyItems = a_readOnlyItems;
			AppointmentStatusGuid = a_appointmentStatusGuid;
			AppointmentStatusIconId = a_appointmentStatusIconId;
			AppointmentStatusIndex = a_appointmentStatusIndex;
			AppointmentStatusName = a_appointmentStatusName;
			CallForwardingDefaultsMode = a_callForwardingDefaultsMode;
			CallForwardingTypeName = a_callForwardingTypeName;
			CallForwardingNumber = a_callForwardingNumber;
			CallForwardingNumberTemplateMobile = a_callForwardingNumberTemplateMobile;
			CallForwardingNumberTemplateOff = a_callForwardingNumberTemplateOff;
			CallForwardingNumberTemplatePrivate = a_callForwardingNumberTemplatePrivate;
			CallForwardingNumberTemplateVoicemailCompany = a_callForwardingNumberTemplateVoicemailCompany;
			CallForwardingNumberTemplateVoicemailPrivate = a_callForwardingNumberTemplateVoicemailPrivate;
			CallForwardingType = a_callForwardingType;
			TeamStatusText = a_teamStatusText;
			// A null argument becomes an empty dictionary, and the private setter keeps both
			// dictionaries non-null.
			DefaultsModes = a_defaultsModes ?? new ListDictionary();
			Localization = a_localization ?? new ListDictionary();
		}
		#endregion // Constructors

		#region Properties

		public string Id { get; private set; }

		public string Name { get; set; }

		public bool Active { get; set; }

		public bool Default { get; private set; }

		/// <summary>
		/// Das ganze Profil ist für die Benutzer schreibgeschützt
		/// </summary>
		public bool ReadOnly { get; private set; }

		/// <summary>
		/// Die Teile des Profils, die der Administrator schreibschützen kann (ReadOnlyItems)
		/// </summary>
		public uint ReadOnlyItems { get; private set; }

		/// <summary>
		/// Die schreibgeschützten Teile des Profils: das Profil selbst, und die Rufumleitung, wenn sie nur vorgegeben ist
		/// </summary>
		public uint ReadOnlyMask {
			get {
				// ReadOnlyItems counts only while forwarding is in ReadOnly mode. Example:
				// ReadOnly true, mode ReadOnly, ReadOnlyItems 0x06 gives 0x01 | 0x06 = 0x07. With
				// any other mode the result is 0x01. A set 0x01 bit in ReadOnlyItems shows as a
				// read-only profile even when ReadOnly is false.
				return (ReadOnly ? ReadOnlyProfile : 0u) | (CallForwardingDefaultsMode == CFGTemplatePresence.DefaultsModes.ReadOnly ? ReadOnlyItems : 0u);
			}
		}

		/// <summary>
		/// Settable while the icon, index and name of the status are not. Changing the GUID leaves
		/// those three values as they were.
		/// </summary>
		public string AppointmentStatusGuid { get; set; }

		public string AppointmentStatusIconId { get; private set; }

		public int AppointmentStatusIndex { get; private set; }

		public string AppointmentStatusName { get; private set; }

		/// <summary>
		/// ReadOnlyMask is computed on every read, so changing the mode changes the mask at once.
		/// </summary>
		public CFGTemplatePresence.DefaultsModes CallForwardingDefaultsMode { get; set; }

		/// <summary>
		/// Anzeigetext der Rufumleitung
		/// </summary>
		public string CallForwardingTypeName { get; private set; }

		/// <summary>
		/// Art der Rufumleitung ("no_change", "off", "busy", "fwd_all", ...)
		/// </summary>
		public string CallForwardingType { get; set; }

		/// <summary>
		/// Das Profil setzt eine Rufumleitung (jede Art außer "keine Änderung")
		/// </summary>
		public bool CallForwardingEnabled {
			// Null, empty and "no_change" all count as disabled. The comparison is ordinal and
			// case-sensitive, so "No_Change" counts as enabled.
			get { return !string.IsNullOrEmpty(CallForwardingType) && CallForwardingType != ForwardingNoChange; }
		}

		public string CallForwardingNumber { get; set; }

		public bool CallForwardingNumberTemplateMobile { get; set; }

		/// <summary>
		/// Keine Nummernvorlage: die Rufumleitung geht an CallForwardingNumber
		/// </summary>
		public bool CallForwardingNumberTemplateOff { get; set; }

		public bool CallForwardingNumberTemplatePrivate { get; set; }

		public bool CallForwardingNumberTemplateVoicemailCompany { get; set; }

		public bool CallForwardingNumberTemplateVoicemailPrivate { get; set; }

		public string TeamStatusText { get; set; }

		public ListDictionary DefaultsModes { get; private set; }

		public ListDictionary Localization { get; private set; }

		#endregion // Properties
	}
}
