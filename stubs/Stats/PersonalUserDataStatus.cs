// Stand-in for the Atlas server: the state of a person whose data the statistics module keeps.
namespace CALBEREL.Atlas.Stats
{
    public enum PersonalUserDataStatus
    {
        Active = 0,
        Locked,
    }
}
