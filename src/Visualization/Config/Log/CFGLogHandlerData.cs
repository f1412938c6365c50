using System;
using System.Data;

namespace CALBEREL.Atlas.Visualization.Config.Log
{
	/// <summary>
	/// A log target (handler) to choose from: class, display name and default parameters
	/// </summary>
	[Serializable]
	public class CFGLogHandlerData : ATVisualParamObject
	{
		#region constructor

		/// <summary>
		/// The parameter DataSet is kept by reference, so later changes made through it by the
		/// caller show here too.
		/// </summary>
		public CFGLogHandlerData(string a_className, string a_displayName, DataSet a_parameters)
		{
			ClassName = a_className;
			DisplayName = a_displayName;
			Parameters = a_parameters;
		}

		#endregion

		#region public attributes

		/// <summary>
		/// Full class name of the handler
		/// </summary>
		public string ClassName { get; set; }

		public string DisplayName { get; set; }

		/// <summary>
		/// Parameters of the handler (first table: name, value)
		/// </summary>
		public DataSet Parameters { get; set; }

		#endregion
	}
}
