using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Config.Base;

namespace CALBEREL.Atlas.Visualization.Config.Graph
{
    using Administrator = CALBEREL.Atlas.Config.Base.Administrator;
    /// <summary>
    /// ActionManager managing all actions on an app <see cref="ATContainerTreeView"/>.
    /// </summary>
    internal sealed class ActionManagerGraphApp : ATVisualActionManager
    {
        #region Constructor
        private static readonly ActionManagerGraphApp instance;

        /// <summary>
        /// The static constructor builds the single instance when the type is first used; the CLR
        /// runs it only once, even with concurrent callers.
        /// </summary>
        static ActionManagerGraphApp()
        {
            instance = new ActionManagerGraphApp();
        }

        /// <summary>
        /// The base class receives a permission check that forwards to Administrator.IsAdmin.
        /// </summary>
        private ActionManagerGraphApp()
            : base((guid, modul, isReadOnly) => Administrator.IsAdmin(guid, modul, isReadOnly))
        {
            CollectClientActions();
        }

        #endregion Constructor

        #region Public properties

        /// <summary>
        /// Accessor to the instance of the manager.
        /// </summary>
        public static ActionManagerGraphApp Instance { get { return instance; } }

        /// <summary>
        /// Internal name of the Module.
        /// </summary>
        public static string ObjectName { get { return "ActionManager.GraphApp"; } }

        /// <summary>
        /// Returns the ketModuleId of the Module of the Action.
        /// </summary>
        /// <returns></returns>
        public override string ModuleId { get { return "ConfigModule"; } }

        /// <summary>
        /// Internal name of the Module.
        /// </summary>
        public override string Name { get { return ObjectName; } }
        #endregion Public properties

        /// <summary>
        /// Collects all the actions
        /// that should be displayed in the menu or the toolbar of the AtlasClient.
        /// </summary>
        private void CollectClientActions()
        {
            // Clearing first keeps a repeated call from registering the actions twice.
            RemoveAllActions();

            //Add all actions that are specific to a Graph app
            AddNewAction(new ActionGraphAppProperties());
            // These are the actions for a single app; multi-delete and New are registered by
            // ActionManagerGraphAppContainer.
            AddNewAction(new ActionGraphAppDelete());
            AddNewAction(new ActionGraphAppTest());
        }

    }
}
