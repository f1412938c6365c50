// Stand-in for the Atlas server: what the presence module syncs with Skype for Business.
namespace CALBEREL.Atlas.UserPresence
{
    public enum AUPSkypeForBusinessSyncType
    {
        None = 0,
        TelephoneCall,
        TelephoneAndAvailablity,
    }
}
