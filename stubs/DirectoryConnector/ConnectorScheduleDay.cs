// Stand-in for the Atlas server: a day of the week on which a connector runs.
using System;

namespace CALBEREL.Atlas.DirectoryConnector
{
    [Serializable]
    public class ConnectorScheduleDay
    {
        public ConnectorScheduleDay(DayOfWeek a_day, bool a_active)
        {
            Day = a_day;
            Active = a_active;
        }

        public DayOfWeek Day { get; private set; }

        public string NameOfDay => System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.GetDayName(Day);

        public bool Active { get; set; }
    }
}
