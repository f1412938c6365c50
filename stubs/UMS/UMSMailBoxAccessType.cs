// Stand-in for the Atlas server: how the voicemail reaches the user's mailbox.
namespace CALBEREL.Atlas.UMS
{
    public enum UMSMailBoxAccessType
    {
        None = 0,
    }
}
