using System;

namespace CALBEREL.Atlas.Visualization.Config.Template {

	/// <summary>
	/// Ein Terminstatus einer Präsenzvorlage: ob er für die Benutzer der Vorlage aktiv ist, und wie er angezeigt wird.
	/// </summary>
	[Serializable]
	public class CFGTemplatePresenceAppointmentStatus : ATVisualParamObject {
		#region Constructors

		/// <summary>
		/// Only Active can change after construction; every other value is fixed here and has a
		/// private setter.
		/// </summary>
		public CFGTemplatePresenceAppointmentStatus(bool a_active, bool a_isSystemStatus, bool a_isAppointmentStatus, bool a_evaluate, bool a_isPublicStatus,
			bool a_isActiveStatus, int a_iconId, int a_index, string a_name, string a_statusGuid, bool a_isTeamsStatus){
			Active = a_active;
			IsSystemStatus = a_isSystemStatus;
			IsAppointmentStatus = a_isAppointmentStatus;
			Evaluate = a_evaluate;
			IsPublicStatus = a_isPublicStatus;
			IsActiveStatus = a_isActiveStatus;
			IconId = a_iconId;
			Index = a_index;
			Name = a_name;
			StatusGuid = a_statusGuid;
			IsTeamsStatus = a_isTeamsStatus;
		}
		#endregion // Constructors

		#region Properties

		/// <summary>
		/// The only property with a public setter, so it is the one value that can be switched
		/// after the status is built.
		/// </summary>
		public bool Active { get; set; }

		/// <summary>
		/// Weder öffentlich noch vom Benutzer gesetzt: den Status setzt das System
		/// </summary>
		public bool IsSystemStatus { get; private set; }

		/// <summary>
		/// Der Status kommt aus Terminen (Termin- oder Kalenderstatus)
		/// </summary>
		public bool IsAppointmentStatus { get; private set; }

		public bool Evaluate { get; private set; }

		public bool IsPublicStatus { get; private set; }

		public bool IsActiveStatus { get; private set; }

		public int IconId { get; private set; }

		public int Index { get; private set; }

		public string Name { get; private set; }

		/// <summary>
		/// Kept as the string it was given; it is never parsed or checked as a GUID.
		/// </summary>
		public string StatusGuid { get; private set; }

		public bool IsTeamsStatus { get; private set; }

		#endregion // Properties
	}
}
