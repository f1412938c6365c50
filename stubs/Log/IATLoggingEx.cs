// Stand-in for the Atlas server: a module's logging object.
using System;

namespace CALBEREL.Atlas.Log
{
    public interface IATLoggingEx
    {
        void LOG_ERROR(string a_text, Exception a_exception);

        void LOG_ERROR(string a_location, string a_text);

        /// <summary>An entry of the given kind.</summary>
        void LOG_ERROR(ATLogEventType a_type, string a_location, string a_text);

        void LOG_WARNING(string a_location, Exception a_exception);

        void LOG_DEBUG(string a_location, string a_text);

        void LOG_DEBUG(string a_location, Exception a_exception);

        /// <summary>The category logs at the level (its handler's level reaches it).</summary>
        bool IsLogEnabled(ATLogLevel a_level);
    }
}
