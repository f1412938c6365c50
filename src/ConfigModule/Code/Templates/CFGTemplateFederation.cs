using System;

namespace CALBEREL.Atlas.Visualization.Config.Template
{
	/// <summary>
	/// Parameter des Vorlagenteils Föderation
	/// </summary>
	[Serializable]
	public class CFGTemplateFederation : CFGTemplateBase
	{
		#region types

		/// <summary>
		/// Die Teile der Föderationsvorlage, die der Client zeigt
		/// </summary>
		public enum FunctionTypes
		{
			General,
		}

		#endregion types

		#region public attributes

		public FunctionTypes FunctionMasked { get; set; }

		#endregion public attributes
	}
}
