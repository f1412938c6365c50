namespace CALBEREL.Atlas.Visualization.Config
{
	/// <summary>
	/// Description of ActionManagerNOP.
	/// </summary>
	[ATVisualActionLogging(LoggingEnabled=false)]
	internal sealed class ActionManagerNOP : ATVisualActionManager
	{
		/// <summary>
		/// Singleton manager that registers no actions and has an empty name, so every lookup on it
		/// finds nothing.
		/// </summary>
		public static readonly ActionManagerNOP Instance = new ActionManagerNOP();

        static ActionManagerNOP()
		{
		}
		
		private ActionManagerNOP()
		{
			CollectClientActions();
		}
		
		/// <summary>
		/// load client actions
		/// </summary>
		private void CollectClientActions()
		{
			// first remove all actions
			this.RemoveAllActions();
		}

        public static string ObjectName
        {
            get
            {
                return "";
            }
        }

        public override string Name
        {
            get
            {
                return ActionManagerNOP.ObjectName;
            }
        }

        /// <summary>
        /// This returns the module id
        /// </summary>
        public override string ModuleId
        {
            get { return "ConfigModule"; }
        }

	}
}
