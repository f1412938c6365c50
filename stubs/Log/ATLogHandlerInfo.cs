// Stand-in for the Atlas server: the log handler settings of one log category: the handler
// class, its description, the log level and the handler's parameters.
using System;
using System.Collections;

namespace CALBEREL.Atlas.Log
{
    [Serializable]
    public class ATLogHandlerInfo
    {
        /// <summary>The log levels (0 = off, up to 10 = most detailed).</summary>
        public static class enLogLevel
        {
            public const int Off = 0;
            public const int Error = 1;
            public const int Warning = 2;
            public const int Information = 4;
            public const int Debug = 8;
            public const int DebugHigh = 10;
        }

        private readonly Hashtable m_parameters;

        public ATLogHandlerInfo(string a_key, string a_className, string a_description, Hashtable a_parameters)
        {
            Key = a_key;
            ClassName = a_className;
            Description = a_description;
            m_parameters = a_parameters == null ? new Hashtable() : new Hashtable(a_parameters);
            LogLevel = enLogLevel.Information;
        }

        /// <summary>"module/category"</summary>
        public string Key { get; private set; }

        public string ClassName { get; private set; }

        public string Description { get; private set; }

        public int LogLevel { get; set; }

        /// <summary>A copy of the handler's parameters (name -> value).</summary>
        public Hashtable GetParameterCollection()
        {
            return new Hashtable(m_parameters);
        }

        public IDictionaryEnumerator GetParameters()
        {
            return GetParameterCollection().GetEnumerator();
        }

        public void SetParameterValues(string a_name, string a_value)
        {
            m_parameters[a_name] = a_value;
        }

        public ATLogHandlerInfo Clone()
        {
            return new ATLogHandlerInfo(Key, ClassName, Description, m_parameters) { LogLevel = LogLevel };
        }
    }
}
