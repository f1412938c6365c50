// Stand-in for the Atlas server: the kind of line behind a user's virtual line.
namespace CALBEREL.Atlas.Telephony.Config
{
    public enum ATTUserLineTypes
    {
        /// <summary>No PBX line is assigned to the virtual line.</summary>
        None = 0,

        /// <summary>A line of a PBX.</summary>
        PBXLine = 1,

        /// <summary>A mobile line of a Mobile Control (MXP) PBX.</summary>
        MXPLine = 2,
    }
}
