// Stand-in for the Atlas server: the telephony server's view of the state of the PBX lines. A PBX
// (a plain stand-in) reports a line's state with ReportLineState; otherwise a line is open, and the
// state follows the configuration: no PBX line, a PBX that is gone or disabled, an owner who is locked.
using System;
using System.Collections.Generic;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Visualization.Config.Telephony;
using PBXLineState = CALBEREL.Atlas.Visualization.Config.Telephony.CFGTelLineStateInfo.PBXLineState;

namespace CALBEREL.Atlas.Telephony.Config
{
    public class ATTLineStateMonitor
    {
        // states the PBXs reported, by PBX line
        private readonly Dictionary<ATGuid, PBXLineState> m_reported = new Dictionary<ATGuid, PBXLineState>();

        public static ATTLineStateMonitor Instance { get; } = new ATTLineStateMonitor();

        private ATTLineStateMonitor()
        {
        }

        /// <summary>A PBX reports the state of one of its lines.</summary>
        public void ReportLineState(ATGuid a_pbxLineGuid, PBXLineState a_state)
        {
            lock (m_reported)
            {
                m_reported[new ATGuid(a_pbxLineGuid)] = a_state;
            }
        }

        /// <summary>The state of the PBX line behind the virtual line.</summary>
        public CFGTelLineStateInfo GetLineState(CFGVirtualLineParm a_virtualLine)
        {
            ATGuid lineGuid = a_virtualLine.RealLineGuid ?? ATGuid.EmptyGuid();
            return new CFGTelLineStateInfo(new ATGuid(lineGuid), GetState(lineGuid, a_virtualLine.LineOwnerGuid));
        }

        private PBXLineState GetState(ATGuid a_lineGuid, ATGuid a_ownerGuid)
        {
            if (a_lineGuid.IsEmptyGuid)
            {
                return PBXLineState.LineStateNone;
            }

            ATTPBXLineObjectSerial line = ATTVirtualLineManager.Instance.GetPBXLine(a_lineGuid);
            ATDirectoryObject pbxEntry = line == null ? null : ATDirectoryServices.FindObject(line.PBXGuid);
            ATTPBXObjectSerial pbx = pbxEntry == null ? null : pbxEntry.Data as ATTPBXObjectSerial;
            if (pbx == null)
            {
                return PBXLineState.LineStateUnknown;
            }

            if (!pbx.Enabled)
            {
                return PBXLineState.LineDisabledPBX;
            }

            if (a_ownerGuid != null && !a_ownerGuid.IsEmptyGuid && ATUserManager.Instance.UserExists(a_ownerGuid)
                && ATUserManager.Instance.UserGet(a_ownerGuid, ATUserIncludeFlag.Basic, false, ATUserIncludeFlag.None).Interlock)
            {
                return PBXLineState.LineStateOwnerLocked;
            }

            lock (m_reported)
            {
                PBXLineState state;
                return m_reported.TryGetValue(a_lineGuid, out state) ? state : PBXLineState.LineOpen;
            }
        }
    }
}
