// Stand-in for the Atlas server: the services of the UM module. The stand-in runs no services; a
// restart notes when the services start again.
using System;

namespace CALBEREL.Atlas.UMS
{
    public class UMSServicesManager : IUMSServicesManager
    {
        public static UMSServicesManager Instance { get; } = new UMSServicesManager();

        private UMSServicesManager()
        {
        }

        /// <summary>When the services were (or will be) started again last; null before the first restart.</summary>
        public DateTime? LastRestart { get; private set; }

        public void RestartAsync(int a_delaySeconds)
        {
            LastRestart = DateTime.Now.AddSeconds(Math.Max(0, a_delaySeconds));
        }
    }
}
