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

        /// <summary>The default type of a PBX without a type of its own.</summary>
        PBX_TYPE_DEFAULT,

        /// <summary>An E3 trunk.</summary>
        PBX_TYPE_E3,

        /// <summary>A PBX that is only monitored.</summary>
        PBX_TYPE_MONITOR,

        /// <summary>The FreeSWITCH of the CTI server.</summary>
        CtsFreeSwitch,

        /// <summary>The FreeSWITCH of the CTI server for Mobile Control.</summary>
        CtsFreeSwitchMxp,

        /// <summary>A gateway of the CTI server's FreeSWITCH.</summary>
        CtsFreeSwitchGateway,

        /// <summary>The mobile PBX (APMOS) of the CTI server.</summary>
        CtsApmos,

        /// <summary>An Avaya PBX reached by DMCC.</summary>
        AvayaDMCC,

        /// <summary>A BroadWorks system reached by DLAN.</summary>
        BroadWorksDLAN,

        /// <summary>A Cisco PBX reached by SIP and AXL.</summary>
        Cisco,

        /// <summary>A Teles C5 system reached by SIP.</summary>
        TelesC5,

        /// <summary>The message bank: the voicemail lines of the UMS.</summary>
        ATTMessageBank,
    }
}
