/*
 * Sets up a singleton action manager named "ActionManager.StatsGeneralSettings.Container" in the
 * "ConfigModule" module. Its only action is ActionStatsGeneralSettings, which gives the container
 * the action it needs in order to be shown. The instance is created in the static constructor, and
 * it is reached only through Instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using CALBEREL.Atlas;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Stats;
using CALBEREL.Atlas.Visualization;

namespace CALBEREL.Atlas.Visualization.Config.Stats
{
    /// <summary>
    /// Dies ist nur eine hilfsklasse zur Anzeige des Container, da Visualisierung derzeit keine Container anzeige ohne actionen erlaubt
    /// </summary>
    internal sealed class ActionManagerStatsGeneralSettingsContainer : ATVisualActionManager
    {
        #region worker

        private static readonly ActionManagerStatsGeneralSettingsContainer instance;

        #endregion

        #region c'tor

        /// <summary>
        /// The static constructor runs once, before Instance is first read, so the actions are
        /// collected exactly once.
        /// </summary>
        static ActionManagerStatsGeneralSettingsContainer()
        {
            instance = new ActionManagerStatsGeneralSettingsContainer();
        }

        private ActionManagerStatsGeneralSettingsContainer()
            : base(CALBEREL.Atlas.Config.Base.Administrator.IsAdmin)
        {
            this.CollectClientActions();
        }

        public static ActionManagerStatsGeneralSettingsContainer Instance
        {
            get { return instance; }
        }

        #endregion

        public static string ObjectName
        {
            get { return "ActionManager.StatsGeneralSettings.Container"; }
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
            // The list is cleared first, so after the call it holds exactly one action.
            this.RemoveAllActions();

            this.AddNewAction(new ActionStatsGeneralSettings());
        }
    }
}
