// Stand-in for the Atlas server: the parts of a presence profile an administrator may set read-only.
namespace CALBEREL.Atlas.UserPresence
{
    public enum ReadOnlyItems : uint
    {
        Call_Forwarding = AUPAppointmentPatternData.CallForwardingReadOnly,
    }
}
