// Stand-in for the Atlas server: the kinds of log entries.
namespace CALBEREL.Atlas.Log
{
    public enum ATLogEventType
    {
        Error,
    }
}
