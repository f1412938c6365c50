// Stand-in for the Atlas server: the parameter of the telephony module's "delete the PBX's log files" (PBX.ActionIdLogsDeleteLogfiles).
using System;

namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
    [Serializable]
    public class CFGPBXLogsDeleteLogfiles : ATVisualParamObject
    {
        public ATGuid GuidPBX { get; set; }

        /// <summary>Only the recent log files (else all but the current one).</summary>
        public bool DeleteRecent { get; set; }
    }
}
