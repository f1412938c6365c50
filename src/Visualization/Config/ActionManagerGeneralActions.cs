using CALBEREL.Atlas.Visualization.Config.Branch;
using CALBEREL.Atlas.Visualization.Config.Telephony;
using CALBEREL.Atlas.Visualization.Config.User;
using Base = CALBEREL.Atlas.Config.Base;


namespace CALBEREL.Atlas.Visualization.Config
{
	/// <summary>
	/// Description of ActionManagerGeneralActions.
	/// </summary>
	[ATVisualActionLogging(LoggingEnabled=false)]
	internal sealed class ActionManagerGeneralActions : ATVisualActionManager
	{
		/// <summary>
		/// Eager singleton. The empty static constructor keeps the type from being marked
		/// beforefieldinit, so the instance is created on first use of the class.
		/// </summary>
		private static readonly ActionManagerGeneralActions instance = new ActionManagerGeneralActions();

        static ActionManagerGeneralActions()
		{
		}

        private ActionManagerGeneralActions()
            : base(Base.Administrator.IsAdmin)
		{
			// Clearing first guarantees the manager holds exactly the four actions registered
			// below.
			this.CollectClientActions();
		}

        public static ActionManagerGeneralActions Instance
		{
			get
			{
				return instance;
			}
		}

        /// <summary>
        /// This returns the object name
        /// </summary>
        public static string ObjectName
        {
            get { return "ActionManager.Generic"; }
        }

        /// <summary>
        /// This returns the module id
        /// </summary>
        public override string ModuleId
        {
            get { return "ConfigModule"; }
        }

        /// <summary>
        /// This returns the object name
        /// </summary>
        public override string Name
        {
            get { return ObjectName; }
        }

		/// <summary>
		/// load client actions
		/// </summary>
		private void CollectClientActions()
		{
			// first remove all actions
			this.RemoveAllActions();
			
            // add all client actions
			this.AddNewAction(new ActionGetAppointmentStatusList());


			// add all client actions
			this.AddNewAction(new ActionGetIPAddressInfo());

			// add all client actions
			this.AddNewAction(new ActionResolveWindowsSid());
            
            // add all client actions
            this.AddNewAction(new ActionResolveLineAddress());

        }
	}
}
