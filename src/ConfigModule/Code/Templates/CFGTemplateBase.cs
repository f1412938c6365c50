using System;

namespace CALBEREL.Atlas.Visualization.Config.Template
{
	/// <summary>
	/// Gemeinsame Felder der Parameter eines Vorlagenteils (Client, Telefonie, Präsenz, ...)
	/// </summary>
	[Serializable]
	public abstract class CFGTemplateBase : ATVisualParamObject
	{
		#region public attributes

		/// <summary>
		/// GUID der Vorlage
		/// </summary>
		public ATGuid Guid { get; set; } = ATGuid.EmptyGuid();

		/// <summary>
		/// Vorlagencontainer, in dem die Vorlage liegt
		/// </summary>
		public ATGuid GuidTemplateContainer { get; set; } = ATGuid.EmptyGuid();

		public string Name { get; set; } = string.Empty;

		public string Description { get; set; } = string.Empty;

		#endregion public attributes
	}
}
