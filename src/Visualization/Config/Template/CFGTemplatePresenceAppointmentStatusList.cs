/*
 * Holds the appointment statuses of a presence template in the order they are added. Add appends
 * to Items, and both enumerators walk that same list.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Visualization.Config.Template {

	/// <summary>
	/// Die Terminstatus einer Präsenzvorlage
	/// </summary>
	[Serializable]
	public class CFGTemplatePresenceAppointmentStatusList : ATVisualParamObject, IEnumerable<CFGTemplatePresenceAppointmentStatus> {
		#region Properties

		public List<CFGTemplatePresenceAppointmentStatus> Items { get; private set; } = new List<CFGTemplatePresenceAppointmentStatus>();

		#endregion // Properties

		#region Public instance methods

		/// <summary>
		/// Appends without checks, so null or duplicate statuses are kept as given.
		/// </summary>
		public void Add(CFGTemplatePresenceAppointmentStatus a_status){
			Items.Add(a_status);
		}

		public IEnumerator<CFGTemplatePresenceAppointmentStatus> GetEnumerator(){
			return Items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator(){
			return GetEnumerator();
		}

		#endregion // Public instance methods
	}
}
