// Stand-in for the Atlas server: the kinds of PBX the telephony configuration knows.
namespace CALBEREL.Atlas.Telephony.Config
{
    public enum ATTPBXType
    {
        Unknown = 0,

        /// <summary>A TAPI PBX.</summary>
        TapiPBX,

        /// <summary>An OpenScape 4000 PBX.</summary>
        OpenScape4000,

        /// <summary>OpenStage phones reached directly.</summary>
        OpenStage,

        /// <summary>The gateway to another Atlas server.</summary>
        Gateway_Atlas,

        /// <summary>An Oktell PBX reached by IP-TAPI.</summary>
        OktellIPTapi,

        /// <summary>The Mobile Control (MXP) interoperation PBX.</summary>
        InterOpMXP,

        /// <summary>An Asterisk IP PBX.</summary>
        ipPBXAster,

        /// <summary>An Asterisk IP PBX of the Lauder line (Mobile Control).</summary>
        ipPBXAsteriskLauder,

        /// <summary>The server's FreeSWITCH, on which conferences run.</summary>
        FreeSwitch,
    }
}
