using System;
using System.Data;

namespace CALBEREL.Atlas.Visualization.Config.Log
{
	/// <summary>
	/// Ein Log-Ziel (Handler) zur Auswahl: Klasse, Anzeigename und Standard-Parameter
	/// </summary>
	[Serializable]
	public class CFGLogHandlerData : ATVisualParamObject
	{
		#region constructor

		public CFGLogHandlerData()
		{
		}

		public CFGLogHandlerData(string a_className, string a_displayName, DataSet a_parameters)
		{
			ClassName = a_className;
			DisplayName = a_displayName;
			Parameters = a_parameters;
		}

		#endregion

		#region public attributes

		/// <summary>
		/// Vollständiger Klassenname des Handlers
		/// </summary>
		public string ClassName { get; set; }

		public string DisplayName { get; set; }

		/// <summary>
		/// Parameter des Handlers (erste Tabelle: Name, Wert)
		/// </summary>
		public DataSet Parameters { get; set; }

		#endregion
	}
}
