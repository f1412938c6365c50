// Stand-in for the Atlas server: how the presence module takes appointments of the groupware calendar.
using System;

namespace CALBEREL.Atlas.UserPresence
{
    [Flags]
    public enum AUPGroupWareFlags
    {
        None = 0,
        UseCategories = 0x01,
        IgnoreCategories = 0x02,
        ObeyReadOnly = 0x04,
        NoSubject = 0x08,
        NoSubjects = 0x10,
    }
}
