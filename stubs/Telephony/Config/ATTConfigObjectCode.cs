// Stand-in for the Atlas server: the codes of the telephony configuration's objects.
namespace CALBEREL.Atlas.Telephony.Config
{
    public enum ATTConfigObjectCode
    {
        /// <summary>A PBX.</summary>
        PBX = 1000,

        /// <summary>A FreeSWITCH PBX (gateway).</summary>
        PBX_FreeSwitch = 1010,
    }
}
