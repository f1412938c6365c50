// Stand-in for the Atlas server: the UM module's voicemail events (new message notifications),
// which the configuration module starts on a server with UM. The stand-in's server records no
// voicemail, so it raises no event.
namespace CALBEREL.Atlas.Visualization.Config
{
    public sealed class EventManagerVoicemail
    {
        private static readonly object s_lock = new object();
        private static EventManagerVoicemail s_instance;

        private EventManagerVoicemail()
        {
        }

        /// <summary>The event manager, created with the first call.</summary>
        public static EventManagerVoicemail Instance
        {
            get
            {
                lock (s_lock)
                {
                    return s_instance ?? (s_instance = new EventManagerVoicemail());
                }
            }
        }
    }
}
