// Stand-in for the Atlas server: the kinds of telephony objects an ATTAdmin session watches.
namespace CALBEREL.Atlas.Telephony.Config
{
    public enum ATTAdminObject
    {
        PBX_ADMIN_OBJECT = 1,

        PBXLine = 2,
    }
}
