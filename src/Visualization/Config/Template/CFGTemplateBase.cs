using System;

namespace CALBEREL.Atlas.Visualization.Config.Template
{
	/// <summary>
	/// Common fields of the parameters of a template part (client, telephony, presence, ...)
	/// </summary>
	[Serializable]
	public abstract class CFGTemplateBase : ATVisualParamObject
	{
		#region public attributes

		/// <summary>
		/// GUID of the template
		/// </summary>
		public ATGuid Guid { get; set; } = ATGuid.EmptyGuid();

		/// <summary>
		/// Template container the template lies in
		/// </summary>
		public ATGuid GuidTemplateContainer { get; set; } = ATGuid.EmptyGuid();

		/// <summary>
		/// Name and Description start empty rather than null. Both guids start as the empty guid.
		/// </summary>
		public string Name { get; set; } = string.Empty;

		public string Description { get; set; } = string.Empty;

		#endregion public attributes
	}
}
