// Stand-in for the Atlas server: how a PBX is reached, the kind of configuration its type needs.
namespace CALBEREL.Atlas.Telephony.Config
{
    public enum ATTPBXConfig
    {
        /// <summary>Host address and port only.</summary>
        DEFAULT = 0,

        /// <summary>Host, port, user and password.</summary>
        DEFAULT_USERPWD,

        /// <summary>A SIP telephony system reached by its SIP URI.</summary>
        GENSIPTelephony,

        /// <summary>Avaya by DMCC (switch name, user, password).</summary>
        AVAYA_DMCC,

        /// <summary>BroadWorks by DLAN (user, password).</summary>
        BROADWORKS_DLAN,

        /// <summary>Cisco by SIP and AXL.</summary>
        CISCO,

        /// <summary>Teles C5 by SIP.</summary>
        TELES_C5,
    }
}
