// Stand-in for the Atlas server: the parameter of the telephony module's line diagnosis (Line.ActionIDDiagnostic).
using System;

namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
    [Serializable]
    public class CFGLineDiagnosticParam : ATVisualParamObject
    {
        /// <summary>The diagnosis opens the line again.</summary>
        public bool ReopenLine { get; set; }
    }
}
