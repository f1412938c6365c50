// Stand-in for the Atlas server: the presence profiles of a presence template.
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.UserPresence
{
    [Serializable]
    public class AUPAppointmentPatternCollection : List<AUPAppointmentPattern>
    {
    }
}
