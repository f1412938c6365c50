// Stand-in for the Atlas server: the parameter of the telephony module's PBX diagnosis (PBX.ActionIdDiagnostic).
using System;

namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
    [Serializable]
    public class CFGPBXDiagnosticParam : ATVisualParamObject
    {
        /// <summary>The diagnosis restarts the PBX link.</summary>
        public bool RestartPBX { get; set; }
    }
}
