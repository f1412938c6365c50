// Stand-in for the Atlas server: the telephony module's action manager of the satellite servers. The stand-in's server has no satellites and offers no actions there.
namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
    public sealed class ActionManagerSatellite : ATVisualActionManager
    {
        public const string ObjectName = "ActionManager.Satellite";

        public static ActionManagerSatellite Instance { get; } = new ActionManagerSatellite();

        private ActionManagerSatellite()
        {
        }

        public override string Name => ObjectName;

        public override string ModuleId => "ConfigModule";
    }
}
