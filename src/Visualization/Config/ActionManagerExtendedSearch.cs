/*
 * Holds one shared action manager for the extended search, reached through the static Instance
 * field because the constructor is private. Construction passes the administrator check to the
 * base manager and then registers a fixed set of search, mobile-control certificate and telephony
 * configuration actions.
 */
using ATAdmin = CALBEREL.Atlas.Config.Base.Administrator;
using ATCfg = CALBEREL.Atlas.Config;


namespace CALBEREL.Atlas.Visualization.Config
{
    [ATVisualActionLoggingAttribute(LoggingEnabled = false)]
    internal sealed class ActionManagerExtendedSearch : ATVisualActionManager
    {
        // Singleton
        public static readonly ActionManagerExtendedSearch Instance = new ActionManagerExtendedSearch();

        public static string ObjectName => "ActionManager.ExtendedSearch";

        public override string Name => ObjectName;

        public override string ModuleId => "ConfigModule";


        /// <summary>
        /// Konstruktor
        /// </summary>
        private ActionManagerExtendedSearch() : base(ATAdmin.IsAdmin)
        {
            // Runs after the base constructor, so the base manager exists before any action is
            // added.
            CollectClientActions();
        }

        /// <summary>
        /// Collects the commands from hard coded actions which aren't exported from files
        /// </summary>
        private void CollectClientActions()
        {
            // Clearing first makes the seven actions below the whole registration rather than an
            // addition to earlier entries.
            this.RemoveAllActions();

            this.AddNewAction(new ATCfg.ActionExtendedSearchSearch());
            this.AddNewAction(new ATCfg.ActionExtendedSearchGetInitData());
            this.AddNewAction(new ATCfg.ActionExtendedSearchGetMobileControlPBXList());
            this.AddNewAction(new ATCfg.ActionExtendedSearchMobileControlClearCert());
            this.AddNewAction(new ATCfg.ActionExtendedSearchMobileControlUpdateCertStatus());
            this.AddNewAction(new Telephony.ActionExtendedSearchFMCConfiguration());
            this.AddNewAction(new Telephony.ActionExtendedSearchMXPConfiguration());
        }
    }
}
