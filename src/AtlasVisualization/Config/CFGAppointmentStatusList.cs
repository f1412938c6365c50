using System;
using System.Collections.Specialized;

namespace CALBEREL.Atlas.Visualization.Config
{
	/// <summary>
	/// Die aktiven Terminstatus (GUID, Name in der Sprache des Benutzers)
	/// </summary>
	[Serializable]
	public class CFGAppointmentStatusList : ATVisualParamObject
	{
		public CFGAppointmentStatusList(ListDictionary a_appointmentStatusList)
		{
			AppointmentStatusList = a_appointmentStatusList ?? new ListDictionary();
		}

		/// <summary>
		/// Terminstatus: Schlüssel die GUID, Wert der Name
		/// </summary>
		public ListDictionary AppointmentStatusList { get; private set; }
	}
}
