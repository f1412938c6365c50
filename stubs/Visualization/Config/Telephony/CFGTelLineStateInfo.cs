// Stand-in for the Atlas server: the state of the PBX line behind a virtual line, as the telephony
// configuration services report it (ConfigVisTelephonyServices.GetLineState).
using System;

namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
    [Serializable]
    public class CFGTelLineStateInfo
    {
        public enum PBXLineState
        {
            LineStateUnknown = 0,

            /// <summary>No PBX line is assigned.</summary>
            LineStateNone,

            /// <summary>The line is known but not monitored.</summary>
            LineStateInactive,
            LineStateMonitoringPaused,
            LineStateOwnerLocked,

            LineOpen,
            LineOpenRestrictions,
            LineClosed,
            LineDisabled,
            LineDisabledPBX,
            LineOutOfService,
            LineError,
            LineErrorOutOfService,
        }

        public CFGTelLineStateInfo(ATGuid a_lineGuid, PBXLineState a_state)
        {
            LineGuid = a_lineGuid;
            State = a_state;
        }

        /// <summary>The PBX line (empty when no line is assigned).</summary>
        public ATGuid LineGuid { get; private set; }

        public PBXLineState State { get; private set; }
    }
}
