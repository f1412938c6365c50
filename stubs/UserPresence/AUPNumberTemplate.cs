// Stand-in for the Atlas server: which of the user's numbers a call forwarding goes to (None: the number given).
namespace CALBEREL.Atlas.UserPresence
{
    public enum AUPNumberTemplate
    {
        None = 0,
        Mobile,
        Private,
        VoicemailCompany,
        VoicemailPrivate,
    }
}
