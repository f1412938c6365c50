// Stand-in for the Atlas server: what kind of appointment status a status is.
using System;

namespace CALBEREL.Atlas.UserPresence
{
    [Flags]
    public enum AUPAppointmentStatusFlags
    {
        None = 0,
        PublicStatus = 0x01,
        ActiveStatus = 0x02,
        AppointmentStatus = 0x04,
        CalendarStatus = 0x08,
        Evaluate = 0x10,
    }
}
