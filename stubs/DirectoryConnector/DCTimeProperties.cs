// Stand-in for the Atlas server: a connector's schedule: week days, interval and time window.
using System;
using System.Linq;

namespace CALBEREL.Atlas.DirectoryConnector
{
    [Serializable]
    public class DCTimeProperties
    {
        public DCTimeProperties()
        {
            DaysOfWeek = new DCDaysOfWeek();
            LagListSerial = new DCLagListSerial();
            Starttime = DateTime.MinValue;
            Endtime = DateTime.MinValue;
        }

        public DCDaysOfWeek DaysOfWeek { get; set; }

        public DCLagListSerial LagListSerial { get; set; }

        /// <summary>Start of the daily time window (only the time counts); MinValue: none.</summary>
        public DateTime Starttime { get; set; }

        /// <summary>End of the daily time window (only the time counts); MinValue: none.</summary>
        public DateTime Endtime { get; set; }

        /// <summary>The active interval, null when none is chosen.</summary>
        public DCLagSerial ActiveLag => LagListSerial == null ? null : LagListSerial.FirstOrDefault(l => l.Active);
    }
}
