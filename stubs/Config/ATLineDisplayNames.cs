// Stand-in for the Atlas server: how the telephony configuration names the users' virtual lines.
namespace CALBEREL.Atlas.Config
{
    public enum ATLineDisplayNames
    {
        /// <summary>The name of the PBX line.</summary>
        LineName = 0,

        /// <summary>The call number and the name of the PBX line.</summary>
        LineAndLineNameWithoutInt,

        /// <summary>The user's name and the call number.</summary>
        LineNameFromUserWithoutInt,
    }
}
