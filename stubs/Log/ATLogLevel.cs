// Stand-in for the Atlas server: the log levels a logging object can be asked for (the values of ATLogHandlerInfo.enLogLevel).
namespace CALBEREL.Atlas.Log
{
    public enum ATLogLevel
    {
        OFF = ATLogHandlerInfo.enLogLevel.Off,
        ERROR = ATLogHandlerInfo.enLogLevel.Error,
        WARNING = ATLogHandlerInfo.enLogLevel.Warning,
        INFORMATION = ATLogHandlerInfo.enLogLevel.Information,
        DEBUG = ATLogHandlerInfo.enLogLevel.Debug,
        DEBUGHIGH = ATLogHandlerInfo.enLogLevel.DebugHigh,
    }
}
