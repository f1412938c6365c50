// Stand-in for the Atlas server: the presence module's services; they read the appointment states
// the presence configuration manager holds.
using CALBEREL.Atlas.ATUtility;

namespace CALBEREL.Atlas.UserPresence
{
    public class AUPUserPresenceServices : IAUPUserPresenceServices
    {
        public AUPAppointmentStatusCollection AppointmentStatusList
        {
            get { return ATSerialCopy.Copy(AUPConfigManager.Instance.AppointmentStates); }
        }

        public AUPAppointmentStatus GetAppointmentStatus(ATGuid a_statusGuid)
        {
            return ATSerialCopy.Copy(AUPConfigManager.Instance.AppointmentStates[a_statusGuid]);
        }
    }
}
