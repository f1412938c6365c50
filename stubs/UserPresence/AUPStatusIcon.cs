// Stand-in for the Atlas server: the icon set of an appointment status.
namespace CALBEREL.Atlas.UserPresence
{
    public enum AUPStatusIcon
    {
        Standard = 0,
        Teams,
    }
}
