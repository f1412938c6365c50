// Stand-in for the Atlas server: the UM module's voicemail events (new message notifications),
// which the configuration module starts on a server with UM. The stand-in's server records no
// voicemail, so it raises no event.
namespace CALBEREL.Atlas.Visualization.Config
{
    public sealed class EventManagerVoicemail
    {
        public static EventManagerVoicemail Instance { get; } = new EventManagerVoicemail();

        private EventManagerVoicemail()
        {
        }
    }
}
