// Stand-in for the Atlas server: the call-center module's action manager of the call-center groups, their container and the music on hold. The stand-in's call center offers no actions there.
namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
    public sealed class ActionManagerCallCenterGroup : ATVisualActionManager
    {
        public const string ObjectName = "ActionManager.CallCenterGroup";

        public static ActionManagerCallCenterGroup Instance { get; } = new ActionManagerCallCenterGroup();

        private ActionManagerCallCenterGroup()
        {
        }

        public override string Name => ObjectName;

        public override string ModuleId => "ConfigModule";
    }
}
