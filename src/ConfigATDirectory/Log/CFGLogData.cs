using System;

namespace CALBEREL.Atlas.Visualization.Config.Log
{
	/// <summary>
	/// Listendaten einer Log-Kategorie (Spalten der Log-Liste)
	/// </summary>
	[Serializable]
	public class CFGLogData : ATVisualParamObject
	{
		#region constructor

		public CFGLogData()
		{
		}

		public CFGLogData(string a_logLevel, string a_logDestination)
		{
			LogLevel = a_logLevel;
			LogDestination = a_logDestination;
		}

		#endregion

		#region public attributes

		/// <summary>
		/// Text der eingestellten Log-Stufe
		/// </summary>
		public string LogLevel { get; set; }

		/// <summary>
		/// Beschreibung des Log-Ziels (Handler)
		/// </summary>
		public string LogDestination { get; set; }

		#endregion
	}
}
