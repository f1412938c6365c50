// Stand-in for the Atlas server: the parts of a presence profile (appointment pattern) that the user may not change.
using System;

namespace CALBEREL.Atlas.UserPresence
{
    [Flags]
    public enum AUPAppointmentPatternData
    {
        None = 0,
        ReadOnly = 0x01,
        CallForwardingReadOnly = 0x02,
        IMAutoReadOnly = 0x04,
    }
}
