// Stand-in for the Atlas server: what the presence module syncs with Microsoft Teams.
namespace CALBEREL.Atlas.UserPresence
{
    public enum AUPMsTeamsSyncType
    {
        None = 0,
        TelephoneCall,
        TelephoneAndAvailablity,
    }
}
