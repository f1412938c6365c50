// Stand-in for the Atlas server: what the client syncs the calendar with.
namespace CALBEREL.Atlas.UserPresence
{
    public enum AUPGroupWareLocalSyncType
    {
        Outlook = 0,
        Window,
        Office365,
    }
}
