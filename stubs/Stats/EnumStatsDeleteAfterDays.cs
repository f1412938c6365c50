// Stand-in for the Atlas server: the ages (in days) after which the statistics module deletes its data; -1 is "manually".
namespace CALBEREL.Atlas.Stats
{
    public enum EnumStatsDeleteAfterDays
    {
        Days30 = 30,
        Days90 = 90,
        Days180 = 180,
        Days365 = 365,
        Days730 = 730,
        Days1825 = 1825,
    }
}
