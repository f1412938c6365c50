// Stand-in for the Atlas server: the telephony module's action manager of the fixed-network PBX container: it creates PBXs.
namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
    public sealed class ActionManagerPBXContainerFixnet : ATVisualActionManager
    {
        public const string ObjectName = "ActionManager.TelConfig.PBXContainerFixnet";

        public static ActionManagerPBXContainerFixnet Instance { get; } = new ActionManagerPBXContainerFixnet();

        private ActionManagerPBXContainerFixnet()
        {
            AddNewAction(new ActionPBXNew());
        }

        public override string Name => ObjectName;

        public override string ModuleId => "ConfigModule";
    }
}
