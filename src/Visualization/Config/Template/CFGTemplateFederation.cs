using System;

namespace CALBEREL.Atlas.Visualization.Config.Template
{
	/// <summary>
	/// Parameters of the template part federation
	/// </summary>
	[Serializable]
	public class CFGTemplateFederation : CFGTemplateBase
	{
		#region types

		/// <summary>
		/// The parts of the federation template that the client shows
		/// </summary>
		public enum FunctionTypes
		{
			General,
		}

		#endregion types

		#region public attributes

		/// <summary>
		/// General is the only member, so a new instance always holds General, the zero value.
		/// </summary>
		public FunctionTypes FunctionMasked { get; set; }

		#endregion public attributes
	}
}
