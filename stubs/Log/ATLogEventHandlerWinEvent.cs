// Stand-in for the Atlas server: the log handler for the Windows event log. Its parameter is the
// event source; the stand-in writes no event log (the lines stay with ATLoggingEx).
using System;
using System.Collections;
using System.Data;

namespace CALBEREL.Atlas.Log
{
    public class ATLogEventHandlerWinEvent : IATLogHandler
    {
        public const string ParameterEventSource = "EventSource";
        public const string DefaultEventSource = "XPhone Connect Server";

        private readonly Hashtable m_parameters = new Hashtable();

        public ATLogEventHandlerWinEvent()
        {
            m_parameters[ParameterEventSource] = DefaultEventSource;
        }

        public string Name => "Windows event log";

        /// <summary>The event source of a module: "XPhone Connect Server / module".</summary>
        public static string GetEventSource(string a_moduleId)
        {
            return string.IsNullOrWhiteSpace(a_moduleId) ? DefaultEventSource : DefaultEventSource + " / " + a_moduleId.Trim();
        }

        /// <summary>The event source that the parameters name, null when they name none.</summary>
        public static string GetEventSource(Hashtable a_parameters)
        {
            return a_parameters == null ? null : a_parameters[ParameterEventSource] as string;
        }

        public void InitParameter(string a_moduleId, string a_categoryId)
        {
            m_parameters[ParameterEventSource] = GetEventSource(a_moduleId);
        }

        public DataSet GetParameters()
        {
            var table = new DataTable("Parameters");
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Value", typeof(string));
            foreach (DictionaryEntry entry in m_parameters)
            {
                table.Rows.Add(entry.Key, entry.Value);
            }

            var dataSet = new DataSet();
            dataSet.Tables.Add(table);
            dataSet.AcceptChanges();
            return dataSet;
        }

        public void ValidateParameter(Hashtable a_parameters)
        {
            string eventSource = GetEventSource(a_parameters);
            if (string.IsNullOrWhiteSpace(eventSource))
            {
                throw new ArgumentException("The parameter \"" + ParameterEventSource + "\" (event source) is missing.");
            }

            if (eventSource.Length > 254)
            {
                throw new ArgumentException("The event source is longer than 254 characters.");
            }

            foreach (DictionaryEntry entry in a_parameters)
            {
                if (!ParameterEventSource.Equals(entry.Key as string))
                {
                    throw new ArgumentException("The Windows event log has no parameter \"" + entry.Key + "\".");
                }
            }
        }
    }
}
