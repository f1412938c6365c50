// Stand-in for the Atlas server: the list data of a PBX line (call number, PBX, use), as the line
// listings of the telephony configuration carry it.
using System;

namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
    [Serializable]
    public class CFGLineData
    {
        public CFGLineData(string a_callNumber, string a_pbx, bool a_inUse, string a_usedBy, string a_consoleIdentification)
        {
            CallNumber = a_callNumber;
            PBX = a_pbx;
            InUse = a_inUse;
            UsedBy = a_usedBy;
            ConsoleIdentification = a_consoleIdentification;
        }

        /// <summary>The line address at its PBX.</summary>
        public string CallNumber { get; private set; }

        /// <summary>The name of the PBX.</summary>
        public string PBX { get; private set; }

        /// <summary>A user's virtual line uses the line.</summary>
        public bool InUse { get; private set; }

        /// <summary>Who uses the line.</summary>
        public string UsedBy { get; private set; }

        public string ConsoleIdentification { get; private set; }

        /// <summary>The line's state, filled in by ConfigVisTelephonyServices.UpdateLineState; null before.</summary>
        public object StateInfo { get; set; }
    }
}
