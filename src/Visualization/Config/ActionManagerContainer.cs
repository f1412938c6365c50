using CALBEREL.Atlas.Visualization.Config.ConfigGroup;
using CALBEREL.Atlas.Visualization.Config.Branch;
using CALBEREL.Atlas.Visualization.Config.User;
using CALBEREL.Atlas.Visualization.Config.Telephony;
using CALBEREL.Atlas.Config.Base;
using Base = CALBEREL.Atlas.Config.Base;

namespace CALBEREL.Atlas.Visualization.Config
{
    /// <summary>
    /// Singleton holding the configuration actions of the container tree.
    /// </summary>
    internal sealed class ActionManagerContainer : ATVisualActionManager
    {
        /// <summary>
		/// This returns the object name
		/// </summary>
        public static string ObjectName
        {
            get { return "ActionManager.Container"; }
        }

		
		/// <summary>
		/// The instance of this singleton class.
		/// </summary>
		public static readonly ActionManagerContainer Instance = new ActionManagerContainer();
		
		/// <summary>
		/// Constructor for singleton design pattern. Clients should never use them.
		/// </summary>
		private ActionManagerContainer() : base(Base.Administrator.IsAdmin)
		{
			// The field initializer runs once per type load, so IsAdmin is read once here and the
			// action list is built once.
			CollectClientActions();
		}
		
		/// <summary>
		/// Load client actions
		/// </summary>
		private void CollectClientActions()
		{
			// first remove all actions
			this.RemoveAllActions();

            // add all client actions
            this.AddNewAction(new ActionUserNew());

            // add all client actions
            this.AddNewAction(new ActionBranchProperties());
            // Actions are registered in this order; each is a fresh instance owned by this
            // manager.
            this.AddNewAction(new ActionBranchDelete());
            this.AddNewAction(new ActionBranchDuplicate());
            this.AddNewAction(new ActionBranchLicenseContingents());
            this.AddNewAction(new ActionBranchNew());
            this.AddNewAction(new ActionConfigGroupProperties());
            this.AddNewAction(new ActionConfigGroupDelete());
            this.AddNewAction(new ActionConfigGroupNew());
            this.AddNewAction(new ActionBranchDeleteMultiple());
            this.AddNewAction(new ActionConfigGroupDeleteMultiple());
            this.AddNewAction(new ActionUserDeleteMultiple());
            this.AddNewAction(new ActionUserMoveMultiple());
            this.AddNewAction(new ActionUserFMCConfigurationMultiple());
            this.AddNewAction(new ActionUserResetMultiple());
            this.AddNewAction(new ActionUserVoicemailPinResetMultiple());
            this.AddNewAction(new ActionBranchFMCConfiguration());
            this.AddNewAction(new ActionConfigGroupFMCConfiguration());
            this.AddNewAction(new ActionBranchUserReset());
            this.AddNewAction(new ActionConfigGroupUserReset());
            this.AddNewAction(new ActionUserMobileControlConfigurationMultiple());
            this.AddNewAction(new ActionConfigGroupGetFromPath());
            this.AddNewAction(new ActionUserCheckDelete());
        }

        /// <summary>
        /// This returns the object name
        /// </summary>
        public override string Name
		{
			// Name and ObjectName must stay equal; both return the same constant.
			get	{ return ObjectName; }
		}

        /// <summary>
        /// This returns the module id
        /// </summary>
        public override string ModuleId
        {
            // Same module id as the resource enumeration manager, so both belong to the config
            // module.
            get { return "ConfigModule"; }
        }
	}
}
