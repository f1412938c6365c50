// Stand-in for the Atlas server: the telephony configuration, which hands out its managers.
namespace CALBEREL.Atlas.Telephony.Config
{
    public class ATTConfigManager : IATTConfigManager
    {
        public static ATTConfigManager Instance { get; } = new ATTConfigManager();

        private ATTConfigManager()
        {
        }

        /// <summary>A handle on the telephony configuration; every handle hands out the same managers.</summary>
        public ATTConfigManager(bool a_attach)
        {
        }

        public IATTPBXManager PBXManager => ATTPBXManager.Instance;

        public IATTPBXLineManager PBXLineManager => ATTPBXLineManager.Instance;

        public IATTVirtualLineManager VirtualLineManager => ATTVirtualLineManager.Instance;

        public IATTDialParamManager DialParamManager => ATTDialParamManager.Instance;
    }
}
