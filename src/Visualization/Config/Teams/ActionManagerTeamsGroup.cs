namespace CALBEREL.Atlas.Visualization.Config.Teams
{
    using System;
    using CALBEREL.Atlas.Config.Base;
    using CALBEREL.Atlas.ContactList.Team;

    /// <summary>
    /// Action manager for team 
    /// </summary>
    internal sealed class ActionManagerTeamsGroup : ATVisualActionManager
    {
        /// <summary>
        /// Instance
        /// </summary>
        private static readonly ActionManagerTeamsGroup instance = 
            new ActionManagerTeamsGroup();

        /// <summary>   
        /// Initializes a new instance of the 
        /// ActionManagerTeamsGroup class. 
        /// </summary>
        private ActionManagerTeamsGroup()
            : base(Administrator.IsAdmin)
        {
            // Runs once, when the static instance is created. Administrator.IsAdmin is read at
            // that moment only.
            this.CollectClientActions();
        }

        /// <summary>
        /// The teams group manager instance 
        /// </summary>
        public static ActionManagerTeamsGroup Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The object name 
        /// </summary>
        public static string ObjectName
        {
            // Also returned by Name.
            get { return "ActionManager.TeamsGroup"; }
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
        /// Collect client action 
        /// </summary>
        private void CollectClientActions()
        {
            // Cleared first so the list holds exactly these two actions, each once.
            this.RemoveAllActions();
            this.AddNewAction(new ActionTeamsGroupProperties());
            this.AddNewAction(new ActionTeamsGroupDelete());
        }
    }
}
