/*
 * Singleton action manager for the stats group container, offering only the action that creates a
 * new group. As with the per-group manager, the one instance is built in the static constructor.
 * The administrator flag handed to the base class is therefore read once, when the type is first
 * used.
 */
using CALBEREL.Atlas;
using CALBEREL.Atlas.Visualization;

namespace CALBEREL.Atlas.Visualization.Config.Stats
{
    internal sealed class ActionManagerStatsGroupContainer : ATVisualActionManager
    {
        #region worker

        private static readonly ActionManagerStatsGroupContainer instance;

        #endregion

        #region c'tor

        static ActionManagerStatsGroupContainer()
        {
            instance = new ActionManagerStatsGroupContainer();
        }

        private ActionManagerStatsGroupContainer()
            : base(CALBEREL.Atlas.Config.Base.Administrator.IsAdmin)
        {
            this.CollectClientActions();
        }

        public static ActionManagerStatsGroupContainer Instance
        {
            get { return instance; }
        }

        #endregion

        public static string ObjectName
        {
            get { return "ActionManager.StatsGroup.Container"; }
        }

        #region ATVisualActionManager

        public override string ModuleId
        {
            get { return "ConfigModule"; }
        }

        public override string Name
        {
            get { return ObjectName; }
        }

        #endregion

        private void CollectClientActions()
        {
            // Clearing before adding leaves ActionStatsGroupNew as the only registered action.
            this.RemoveAllActions();

            this.AddNewAction(new ActionStatsGroupNew());
        }
    }
}
