// Stand-in for the Atlas server: writes a module's log lines to the trace listeners.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace CALBEREL.Atlas.Log
{
    /// <summary>
    /// Registers its module and category when built, writes every entry as one timestamped Trace
    /// line, and answers IsLogEnabled from the category's handler level in ATLogManager.
    /// </summary>
    public class ATLoggingEx : IATLoggingEx
    {
        public ATLoggingEx(string a_moduleId, string a_category)
        {
            ModuleId = a_moduleId;
            Category = a_category;
            ATLogServices.RegisterCategory(a_moduleId, a_category);
        }

        public string ModuleId { get; private set; }

        public string Category { get; private set; }

        public void LOG_ERROR(string a_text, Exception a_exception) => Write("ERROR", a_text, a_exception == null ? string.Empty : a_exception.ToString());

        public void LOG_ERROR(string a_location, string a_text) => Write("ERROR", a_location, a_text);

        public void LOG_ERROR(ATLogEventType a_type, string a_location, string a_text) => Write(a_type.ToString().ToUpperInvariant(), a_location, a_text);

        public void LOG_WARNING(string a_location, Exception a_exception) => Write("WARNING", a_location, a_exception == null ? string.Empty : a_exception.ToString());

        public void LOG_DEBUG(string a_location, string a_text) => Write("DEBUG", a_location, a_text);

        public void LOG_DEBUG(string a_location, Exception a_exception) => Write("DEBUG", a_location, a_exception == null ? string.Empty : a_exception.ToString());

        public bool IsLogEnabled(ATLogLevel a_level)
        {
            ATLogHandlerInfo handler = ATLogManager.Instance.GetHandlerInfo(ModuleId, Category);
            return a_level != ATLogLevel.OFF && handler != null && handler.LogLevel >= (int)a_level;
        }

        private void Write(string a_level, string a_location, string a_text)
        {
            string line = string.Format("{0:O} {1} [{2}/{3}] {4}: {5}", DateTime.Now, a_level, ModuleId, Category, a_location, a_text);

            Trace.WriteLine(line);
        }
    }
}
