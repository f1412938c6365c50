// Stand-in for the Atlas server: the telephony module's action manager for its containers in the configuration tree (settings, PBXs, lines, dial parameters, Mobile Control devices, PBX logs). The stand-in's telephony module offers no actions there.
namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
    public sealed class ActionManagerTelConfig : ATVisualActionManager
    {
        public const string ObjectName = "ActionManager.TelConfig";

        public static ActionManagerTelConfig Instance { get; } = new ActionManagerTelConfig();

        private ActionManagerTelConfig()
        {
        }

        public override string Name => ObjectName;

        public override string ModuleId => "ConfigModule";
    }
}
