// Stand-in for the Atlas server: the intervals a connector can run in; the active one is chosen.
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.DirectoryConnector
{
    [Serializable]
    public class DCLagListSerial : List<DCLagSerial>
    {
        /// <summary>The intervals offered, named by their minutes; 60 minutes is active.</summary>
        public DCLagListSerial()
        {
            Add(new DCLagSerial(15, "15", false));
            Add(new DCLagSerial(30, "30", false));
            Add(new DCLagSerial(60, "60", true));
            Add(new DCLagSerial(120, "120", false));
            Add(new DCLagSerial(240, "240", false));
            Add(new DCLagSerial(720, "720", false));
            Add(new DCLagSerial(1440, "1440", false));
        }
    }
}
