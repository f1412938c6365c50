using System;

namespace CALBEREL.Atlas.Visualization.Config.Log
{
	/// <summary>
	/// List data of a log category (columns of the log list)
	/// </summary>
	[Serializable]
	public class CFGLogData : ATVisualParamObject
	{
		#region constructor

		/// <summary>
		/// Values are stored as given. Null is not replaced, so the list columns may receive null.
		/// </summary>
		public CFGLogData(string a_logLevel, string a_logDestination)
		{
			LogLevel = a_logLevel;
			LogDestination = a_logDestination;
		}

		#endregion

		#region public attributes

		/// <summary>
		/// Text of the set log level
		/// </summary>
		public string LogLevel { get; set; }

		/// <summary>
		/// Description of the log target (handler)
		/// </summary>
		public string LogDestination { get; set; }

		#endregion
	}
}
