// Stand-in for the Atlas server: the UM module's action manager for its containers in the
// configuration tree (fax, SMS, phone access). The stand-in's UM module offers no actions there.
using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.Visualization.Config
{
    public sealed class ActionManagerUMS : ATVisualActionManager
    {
        public const string ObjectName = "ActionManager.UMS";

        public static ActionManagerUMS Instance { get; } = new ActionManagerUMS();

        private ActionManagerUMS()
        {
        }

        public override string Name => ObjectName;

        public override string ModuleId => ATLoaderServices.ModuleIdAtlas;
    }
}
