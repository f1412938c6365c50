using System;

namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
	/// <summary>
	/// A call center group (TeamDesk container) in the list of call center groups
	/// </summary>
	[Serializable]
	public class CFGCallCenterGroup : ATVisualParamObject
	{
		#region public attributes

		/// <summary>
		/// Display name shown in the list; null until set.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// GUID of the TeamDesk container; Guid.Empty until set.
		/// </summary>
		public Guid ContainerId { get; set; }

		/// <summary>
		/// Privacy level of the group
		/// </summary>
		public int DataProtectionLevel { get; set; }

		/// <summary>
		/// The group is active as a call center
		/// </summary>
		public bool IsActive { get; set; }

		/// <summary>
		/// Analytics of the group is active
		/// </summary>
		public bool IsActiveAnalytics { get; set; }

		/// <summary>
		/// Direct calls to the group's agents are switched on
		/// </summary>
		public bool IsDirectCallsEnabled { get; set; }

		#endregion public attributes
	}
}
