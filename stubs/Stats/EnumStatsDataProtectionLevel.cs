// Stand-in for the Atlas server: how far the statistics module keeps the persons in its data recognisable.
namespace CALBEREL.Atlas.Stats
{
    public enum EnumStatsDataProtectionLevel
    {
        /// <summary>The data names the persons.</summary>
        None = 0,

        /// <summary>The data names the persons by a pseudonym.</summary>
        Pseudonymized = 1,

        /// <summary>The data names no person.</summary>
        Anonymized = 2,
    }
}
