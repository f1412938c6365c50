/*
 * Holds one shared action manager for password complexity, reached through the static Instance
 * field. Its private constructor passes the administrator check to the base manager and registers
 * only the lock-user-list action.
 */
using ATAdmin = CALBEREL.Atlas.Config.Base.Administrator;


namespace CALBEREL.Atlas.Visualization.Config
{
    [ATVisualActionLoggingAttribute(LoggingEnabled = false)]
    internal sealed class ActionManagerPasswordComplexity : ATVisualActionManager
    {
        // Singleton
        public static readonly ActionManagerPasswordComplexity Instance = new ActionManagerPasswordComplexity();

        public static string ObjectName => "ActionManager.PasswordComplexity";


        public override string Name => ObjectName;

        public override string ModuleId => "ConfigModule";


        /// <summary>
        /// Konstruktor
        /// </summary>
        private ActionManagerPasswordComplexity() : base(ATAdmin.IsAdmin)
        {
            CollectClientActions();
        }
        /// <summary>
        /// Collects the commands from hard coded actions which aren't exported from files
        /// </summary>
        private void CollectClientActions()
        {
            // Clearing before adding leaves the lock-user-list action as the only one this manager
            // holds.
            this.RemoveAllActions();
            this.AddNewAction(new ActionPasswordComplexityLockUserList());
        }
    }
}
