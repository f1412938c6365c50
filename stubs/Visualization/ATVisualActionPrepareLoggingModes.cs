// Stand-in for the Atlas server: when the administrator log entry of an action is prepared.
namespace CALBEREL.Atlas.Visualization
{
    public enum ATVisualActionPrepareLoggingModes
    {
        BeforeExecute,
        AfterExecute,
    }
}
