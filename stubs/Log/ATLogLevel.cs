// Stand-in for the Atlas server: the log levels a logging object can be asked for (the values of ATLogHandlerInfo.enLogLevel).
namespace CALBEREL.Atlas.Log
{
    public enum ATLogLevel
    {
        OFF = ATLogHandlerInfo.enLogLevel.Off,
        DEBUG = ATLogHandlerInfo.enLogLevel.Debug,
    }
}
