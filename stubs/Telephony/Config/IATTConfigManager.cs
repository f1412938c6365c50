// Stand-in for the Atlas server: the telephony configuration, with its managers.
namespace CALBEREL.Atlas.Telephony.Config
{
    public interface IATTConfigManager
    {
        IATTPBXManager PBXManager { get; }

        IATTPBXLineManager PBXLineManager { get; }

        IATTVirtualLineManager VirtualLineManager { get; }

        IATTDialParamManager DialParamManager { get; }
    }
}
