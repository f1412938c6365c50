// Stand-in for the Atlas server: the states of a PBX link on the telephony server.
namespace CALBEREL.Atlas.Telephony.Config
{
    public enum ATTPBXState
    {
        UNKNOWN = 0,

        /// <summary>The PBX was added and its link is being set up.</summary>
        ADDED,

        /// <summary>The link to the PBX is down.</summary>
        DOWN,

        /// <summary>The PBX is switched off in the configuration.</summary>
        DISABLED,
    }
}
