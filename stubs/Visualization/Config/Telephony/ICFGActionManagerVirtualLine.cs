// Stand-in for the Atlas server: the telephony module's virtual-line action manager, as the
// configuration module reaches it through the loader.
namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
    public interface ICFGActionManagerVirtualLine : IATVisualActionManager
    {
        void RemoveLines(ATGuid a_userGuid);
    }
}
