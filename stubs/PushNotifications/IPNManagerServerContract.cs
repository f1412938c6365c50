// Stand-in for the Atlas server: the push-notification manager's contract: it tells the
// connected clients about changes they must take over.
namespace CALBEREL.Atlas.PushNotifications.Client.Wcf.Contracts
{
    public interface IPNManagerServerContract
    {
        /// <summary>Tells the clients that log levels changed, so that they read them again.</summary>
        void UpdateLogLevel();
    }
}
