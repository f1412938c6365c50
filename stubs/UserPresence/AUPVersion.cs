// Stand-in for the Atlas server: the version of a presence configuration's format.
namespace CALBEREL.Atlas.UserPresence
{
    public enum AUPVersion
    {
        Version1 = 1,
    }
}
