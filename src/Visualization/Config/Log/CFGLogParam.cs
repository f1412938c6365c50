using System;
using System.Collections;
using System.Data;

namespace CALBEREL.Atlas.Visualization.Config.Log
{
	/// <summary>
	/// Parameters of the log settings of a category or a module
	/// </summary>
	[Serializable]
	public class CFGLogParam : ATVisualParamObject
	{
		#region member variables

		private string m_module;
		private string m_category;
		private string m_description;
		private int m_logLevel;
		private string m_handlerClass;
		private DataSet m_logParameter;
		private ArrayList m_logHandlerList;
		private Hashtable m_logLevels;

		#endregion

		#region constructor

		/// <summary>
		/// Null handler lists and level tables are replaced by empty ones, so those getters return
		/// non-null until a setter assigns null. A new parameter asks for a reload after saving by
		/// default.
		/// </summary>
		public CFGLogParam(string a_module, string a_category, string a_description, int a_logLevel, string a_handlerClass, Hashtable a_logParameters, ArrayList a_logHandlerList, Hashtable a_logLevels)
		{
			m_module = a_module;
			m_category = a_category;
			m_description = a_description;
			m_logLevel = a_logLevel;
			m_handlerClass = a_handlerClass;
			// The parameters are converted into a one-table DataSet so the client can edit the
			// entries as rows.
			m_logParameter = CreateParameterTable(a_logParameters);
			m_logHandlerList = a_logHandlerList ?? new ArrayList();
			m_logLevels = a_logLevels ?? new Hashtable();
			RefreshResources = true;
		}

		#endregion

		#region public attributes

		/// <summary>
		/// Display name of the module (empty: all modules)
		/// </summary>
		public string Module
		{
			get { return m_module; }
			set { m_module = value; }
		}

		/// <summary>
		/// Description of the category (empty for the module settings)
		/// </summary>
		public string Category
		{
			get { return m_category; }
			set { m_category = value; }
		}

		/// <summary>
		/// Log level (0 = off up to 10)
		/// </summary>
		public int LogLevel
		{
			get { return m_logLevel; }
			set { m_logLevel = value; }
		}

		/// <summary>
		/// Class of the log target (handler)
		/// </summary>
		public string HandlerClass
		{
			get { return m_handlerClass; }
			set { m_handlerClass = value; }
		}

		/// <summary>
		/// Parameters of the log target (table "Parameters": Name, Value)
		/// </summary>
		public DataSet LogParameter
		{
			get { return m_logParameter; }
			set { m_logParameter = value; }
		}

		/// <summary>
		/// The log targets to choose from (CFGLogHandlerData)
		/// </summary>
		public ArrayList LogHandlerList
		{
			get { return m_logHandlerList; }
			set { m_logHandlerList = value; }
		}

		/// <summary>
		/// The log levels to choose from (level -> text)
		/// </summary>
		public Hashtable LogLevels
		{
			get { return m_logLevels; }
			set { m_logLevels = value; }
		}

		/// <summary>
		/// The event source is set to the module's factory setting
		/// </summary>
		public bool DefaultEventSource { get; set; }

		/// <summary>
		/// Reload the log settings right after saving (otherwise the caller collects them)
		/// </summary>
		public bool RefreshResources { get; set; }

		#endregion

		#region public methods

		/// <summary>
		/// The parameters of the log target as name -> value
		/// </summary>
		public Hashtable LogParameterCollection()
		{
			// Deleted rows are skipped because their values cannot be read. Rows with a null or
			// empty name are skipped, and a null value becomes an empty string. For duplicate
			// names the later row wins: rows (Path, a) and (Path, b) give Path = b.
			Hashtable li_parameters = new Hashtable();

			if (m_logParameter != null && m_logParameter.Tables.Count > 0)
			{
				foreach (DataRow li_row in m_logParameter.Tables[0].Rows)
				{
					if (li_row.RowState == DataRowState.Deleted || li_row[0] == DBNull.Value)
					{
						continue;
					}
					string li_name = li_row[0].ToString();

					if (li_name.Length > 0)
					{
						li_parameters[li_name] = li_row[1] == DBNull.Value ? string.Empty : li_row[1].ToString();
					}
				}
			}
			return li_parameters;
		}

		#endregion

		#region private methods

		/// <summary>
		/// Null keys and values become empty strings. A null key therefore yields a row that
		/// LogParameterCollection drops.
		/// </summary>
		private static DataSet CreateParameterTable(Hashtable a_parameters)
		{
			DataTable li_table = new DataTable("Parameters");
			li_table.Columns.Add("Name", typeof(string));
			li_table.Columns.Add("Value", typeof(string));

			if (a_parameters != null)
			{
				foreach (DictionaryEntry li_entry in a_parameters)
				{
					li_table.Rows.Add(li_entry.Key == null ? string.Empty : li_entry.Key.ToString(), li_entry.Value == null ? string.Empty : li_entry.Value.ToString());
				}
			}
			DataSet li_dataSet = new DataSet();
			li_dataSet.Tables.Add(li_table);
			// AcceptChanges marks the initial rows as Unchanged, so only edits made afterwards
			// show up as Added, Modified or Deleted.
			li_dataSet.AcceptChanges();

			return li_dataSet;
		}

		#endregion
	}
}
