// Stand-in for the Atlas server: the services of the UM module (fax, SMS, voicemail).
namespace CALBEREL.Atlas.UMS
{
    public interface IUMSServicesManager
    {
        /// <summary>Restarts the services after the delay (seconds), without waiting for it.</summary>
        void RestartAsync(int a_delaySeconds);
    }
}
