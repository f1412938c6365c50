using System;
using System.Collections.Specialized;

namespace CALBEREL.Atlas.Visualization.Config
{
	/// <summary>
	/// The active appointment states (GUID, name in the user's language)
	/// </summary>
	[Serializable]
	public class CFGAppointmentStatusList : ATVisualParamObject
	{
		public CFGAppointmentStatusList(ListDictionary a_appointmentStatusList)
		{
			// Null becomes an empty list, so readers can always enumerate it.
			AppointmentStatusList = a_appointmentStatusList ?? new ListDictionary();
		}

		/// <summary>
		/// Appointment states: key is the GUID, value is the name
		/// </summary>
		public ListDictionary AppointmentStatusList { get; private set; }
	}
}
