// Stand-in for the Atlas server: the telephony configuration, which hands out its managers.
namespace CALBEREL.Atlas.Telephony.Config
{
    public class ATTConfigManager : IATTConfigManager
    {
        public static ATTConfigManager Instance { get; } = new ATTConfigManager();

        private ATTConfigManager()
        {
        }

        public IATTPBXManager PBXManager => ATTPBXManager.Instance;

        public IATTPBXLineManager PBXLineManager => ATTPBXLineManager.Instance;

        public IATTDialParamManager DialParamManager => ATTDialParamManager.Instance;
    }
}
