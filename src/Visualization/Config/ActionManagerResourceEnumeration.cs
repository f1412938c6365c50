/*
 * Holds one shared action manager for resource enumeration, reached through the static Instance
 * field because the constructor is private. Construction hands the administrator check to the base
 * manager and registers the line, PBX and user group list actions from the telephony and user
 * namespaces.
 */
using ATAdmin = CALBEREL.Atlas.Config.Base.Administrator;
using ATVis = CALBEREL.Atlas.Visualization;
using ATVisConfigTelephony = CALBEREL.Atlas.Visualization.Config.Telephony;
using ATVisConfigUser = CALBEREL.Atlas.Visualization.Config.User;


namespace CALBEREL.Atlas.Visualization.Config
{
    [ATVisualActionLoggingAttribute(LoggingEnabled = false)]
    internal sealed class ActionManagerResourceEnumeration : ATVis.ATVisualActionManager
    {
        // Singleton
        public static readonly ActionManagerResourceEnumeration Instance = new ActionManagerResourceEnumeration();

        public static string ObjectName => "ActionManager.RecourceEnumeration";

        public override string Name => ObjectName;

        public override string ModuleId => "ConfigModule";


        /// <summary>
        /// Konstruktor
        /// </summary>
        private ActionManagerResourceEnumeration() : base(ATAdmin.IsAdmin)
        {
            CollectClientActions();
        }

        /// <summary>
        /// Collects the commands from hard coded actions which aren't exported from files
        /// </summary>
        private void CollectClientActions()
        {
            // Clearing first means these three list actions are the only ones held after
            // construction.
            this.RemoveAllActions();

            this.AddNewAction(new ATVisConfigTelephony.ActionGetLineList());
            this.AddNewAction(new ATVisConfigTelephony.ActionGetPBXList());
            this.AddNewAction(new ATVisConfigUser.ActionGetUserGroupList());
        }
    }
}
