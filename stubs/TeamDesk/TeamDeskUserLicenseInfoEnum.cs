// Stand-in for the Atlas server: the licences a call-center (TeamDesk) user may need.
namespace CALBEREL.Atlas.TeamDesk
{
    public enum TeamDeskUserLicenseInfoEnum
    {
        CallCenterAgent = 0,
        Collaboration,
        Visualization,
        Monitoring,
        Recipients,
        Recording,
    }
}
