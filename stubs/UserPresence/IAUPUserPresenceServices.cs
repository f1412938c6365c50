// Stand-in for the Atlas server: the presence module's services (its appointment states).
namespace CALBEREL.Atlas.UserPresence
{
    public interface IAUPUserPresenceServices
    {
        AUPAppointmentStatusCollection AppointmentStatusList { get; }

        /// <summary>The appointment status with the GUID; null when there is none.</summary>
        AUPAppointmentStatus GetAppointmentStatus(ATGuid a_statusGuid);
    }
}
