// Stand-in for the Atlas server: the parameter of the telephony module's line creation for a PBX (PBX.ActionIdPBXLineCreation).
using System;
using System.Collections;
using System.Data;

namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
    [Serializable]
    public class CFGPBXLineCreation : ATVisualParamObject
    {
        public enum enAction
        {
            /// <summary>Creates the lines of the ranges.</summary>
            enCreate = 0,

            /// <summary>Only shows the log of the last creation.</summary>
            enShowLog,
        }

        public enAction Action { get; set; }

        /// <summary>The number ranges in the table "CallNumberRegions": columns 2/3 first and last number, 4 the dial parameter set, 5 the line settings (GUIDs or names).</summary>
        public DataSet CallNumberRegions { get; set; } = new DataSet();

        /// <summary>The names of the dial parameter sets by their GUID.</summary>
        public Hashtable DialParameters { get; set; } = new Hashtable();

        /// <summary>The names of the line settings by their GUID.</summary>
        public Hashtable LineSettings { get; set; } = new Hashtable();
    }
}
