// Stand-in for the Atlas server: a list of appointment states, found by GUID too.
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALBEREL.Atlas.UserPresence
{
    [Serializable]
    public class AUPAppointmentStatusCollection : List<AUPAppointmentStatus>
    {
        /// <summary>The status with the GUID; null when there is none.</summary>
        public AUPAppointmentStatus this[ATGuid a_statusGuid]
        {
            get { return this.FirstOrDefault(s => s.StatusGuid == a_statusGuid); }
        }
    }
}
