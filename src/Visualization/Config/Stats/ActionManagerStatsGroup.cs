/*
 * Singleton action manager that offers the actions available on a single stats group: properties,
 * delete, employee check and license check. The static constructor builds the only instance. The
 * administrator flag passed to the base class is therefore read once, when the type is first used.
 * Name and ModuleId identify the manager within the config module.
 */
using CALBEREL.Atlas;
using CALBEREL.Atlas.Visualization;

namespace CALBEREL.Atlas.Visualization.Config.Stats
{
    internal sealed class ActionManagerStatsGroup : ATVisualActionManager
    {
        #region worker

        private static readonly ActionManagerStatsGroup instance;

        #endregion

        #region c'tor

        static ActionManagerStatsGroup()
        {
            instance = new ActionManagerStatsGroup();
        }

        private ActionManagerStatsGroup()
            : base(CALBEREL.Atlas.Config.Base.Administrator.IsAdmin)
        {
            this.CollectClientActions();
        }

        public static ActionManagerStatsGroup Instance
        {
            get { return instance; }
        }

        #endregion

        public static string ObjectName
        {
            get { return "ActionManager.StatsGroup"; }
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
            // RemoveAllActions runs first, so the list holds only the actions added below.
            this.RemoveAllActions();

            this.AddNewAction(new ActionStatsGroupProperties());
            this.AddNewAction(new ActionStatsGroupDelete());
            this.AddNewAction(new ActionStatsGroupCheckEmployees());
            this.AddNewAction(new ActionStatsGroupCheckLicense());
        }
    }
}
