using System;

namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
	/// <summary>
	/// Eine Call-Center-Gruppe (TeamDesk-Container) in der Liste der Call-Center-Gruppen
	/// </summary>
	[Serializable]
	public class CFGCallCenterGroup : ATVisualParamObject
	{
		#region public attributes

		public string Name { get; set; }

		public Guid ContainerId { get; set; }

		/// <summary>
		/// Datenschutzstufe der Gruppe
		/// </summary>
		public int DataProtectionLevel { get; set; }

		/// <summary>
		/// Die Gruppe ist als Call-Center aktiv
		/// </summary>
		public bool IsActive { get; set; }

		/// <summary>
		/// Die Auswertung (Analytics) der Gruppe ist aktiv
		/// </summary>
		public bool IsActiveAnalytics { get; set; }

		/// <summary>
		/// Direkte Anrufe an die Agenten der Gruppe sind eingeschaltet
		/// </summary>
		public bool IsDirectCallsEnabled { get; set; }

		#endregion public attributes
	}
}
