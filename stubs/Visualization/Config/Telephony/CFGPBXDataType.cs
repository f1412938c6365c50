// Stand-in for the Atlas server: the type of a PBX as the PBX listings carry it, with the kinds
// the listings tell apart (FreeSWITCH, FreeSWITCH gateway, mobile PBX).
using System;
using CALBEREL.Atlas.Telephony.Config;

namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
    [Serializable]
    public class CFGPBXDataType
    {
        public CFGPBXDataType(ATTPBXType a_pbxType)
        {
            PBXType = a_pbxType;
        }

        public ATTPBXType PBXType { get; private set; }

        /// <summary>The server's own FreeSWITCH.</summary>
        public bool IsFreeSwitch => PBXType == ATTPBXType.FreeSwitch || PBXType == ATTPBXType.CtsFreeSwitch || PBXType == ATTPBXType.CtsFreeSwitchMxp;

        public bool IsFreeSwitchGateway => PBXType == ATTPBXType.CtsFreeSwitchGateway;

        /// <summary>A mobile PBX (Mobile Control).</summary>
        public bool IsMXP => PBXType == ATTPBXType.InterOpMXP || PBXType == ATTPBXType.CtsApmos;

        public override string ToString() => PBXType.ToString();
    }
}
