namespace CALBEREL.Atlas.Visualization.Config.Teams
{
    using System;
    using CALBEREL.Atlas.Config.Base;
    using CALBEREL.Atlas.Visualization.Config;

    /// <summary>
    /// Action manager for teams group container
    /// </summary>
    internal sealed class ActionManagerTeamsGroupContainer : ATVisualActionManager
    {
        /// <summary>
        /// Instance
        /// </summary>
        private static readonly ActionManagerTeamsGroupContainer instance =
            new ActionManagerTeamsGroupContainer();

        /// <summary>   
        /// Initializes a new instance of the 
        /// ActionManagerTeamsGroupContainer class. 
        /// </summary>
        private ActionManagerTeamsGroupContainer()
            : base(Administrator.IsAdmin)
        {
            // This constructor runs only once, for the static instance, so the action list is
            // built once per process.
            this.CollectClientActions();
        }

        /// <summary>
        /// The teams group container manager instance 
        /// </summary>
        public static ActionManagerTeamsGroupContainer Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The object name 
        /// </summary>
        public static string ObjectName
        {
            // Static so the name can be read without the instance. Name returns this same string.
            get { return "ActionManager.TeamsGroup.Container"; }
        }

        /// <summary>
        /// Gets the ModuleId 
        /// </summary>
        public override string ModuleId
        {
            get { return "ConfigModule"; }
        }

        /// <summary>
        /// The name 
        /// </summary>
        public override string Name
        {
            get { return ObjectName; }
        }

        /// <summary>
        /// Collects the client actions 
        /// </summary>
        private void CollectClientActions()
        {
            // Clearing first leaves the manager with exactly these four actions, in this order.
            this.RemoveAllActions();
            this.AddNewAction(new ActionTeamsGroupNewGroup());
            this.AddNewAction(new ActionTeamsGroupNewWorkgroup());
            this.AddNewAction(new ActionTeamsGroupNewMonitoringGroup());
            this.AddNewAction(new ActionTeamsGroupWarnings());
        }
    }
}
