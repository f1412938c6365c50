// Stand-in for the Atlas server: when the client offers the global chat (low bits), and "do not disturb" during chats.
namespace CALBEREL.Atlas.ClientConfig
{
    public enum ATChatBehaviourEnum
    {
        None = 0,
        GlobalChatIsAlwaysAvailable = 1,
        GlobalChatIsAvailableWhenNotBusy = 2,
        GlobalChatIsNotAvailable = 3,
        DoNotDisturb = 8,
    }
}
