// Stand-in for the Atlas server: which account the voicemail uses to reach the user's mailbox.
namespace CALBEREL.Atlas.UMS
{
    public enum UMSMailBoxAccountTypeEnum
    {
        /// <summary>The user's Windows account.</summary>
        System = 0,

        /// <summary>An account entered for the mailbox.</summary>
        Individual = 1,
    }
}
