// Stand-in for the Atlas server: the week days of a connector's schedule, Monday first.
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.DirectoryConnector
{
    [Serializable]
    public class DCDaysOfWeek : List<ConnectorScheduleDay>
    {
        /// <summary>All seven days, each active.</summary>
        public DCDaysOfWeek()
        {
            foreach (DayOfWeek day in new[] { DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday, DayOfWeek.Friday, DayOfWeek.Saturday, DayOfWeek.Sunday })
            {
                Add(new ConnectorScheduleDay(day, true));
            }
        }
    }
}
