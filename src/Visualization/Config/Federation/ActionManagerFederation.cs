using CALBEREL.Atlas.Config.Base;

namespace CALBEREL.Atlas.Visualization.Config.Federation
{
    using Administrator = CALBEREL.Atlas.Config.Base.Administrator;
    /// <summary>
    /// Die Klasse hält alle Clientseitigen Actions vom Federation-Modul
    /// </summary>
    sealed class ActionManagerFederation : ATVisualActionManager
    {
        /// <summary>
        /// The static constructor sets this field once, and Instance returns it.
        /// </summary>
        public static ActionManagerFederation instance;

        /// <summary>
        /// The runtime runs a static constructor once, before the type is first used, so Instance
        /// never returns null.
        /// </summary>
        static ActionManagerFederation()
        {
            instance = new ActionManagerFederation();
        }

        /// <summary>
        /// Erstellt eine neue Instanz der <see cref="ActionManagerFederation" />-Klasse.
        /// </summary>
        private ActionManagerFederation()
            : base(Administrator.IsAdmin)
        {
            this.CollectClientActions();
        }
        /// <summary>
        /// Liefert Instanz der <see cref="ActionManagerFederation" />-Klasse.
        /// </summary>
        public static ActionManagerFederation Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Liefert den Bezeichner der aktuellen Klasse
        /// </summary>
        public static string ObjectName { get { return "ActionManager.Federation"; } }


        /// <summary>
        /// Returns the container module id.
        /// </summary>
        public override string ModuleId
        {
            // Links this manager to the config module.
            get { return "ConfigModule"; }
        }

        /// <summary>
        /// Liefert den Bezeichner en des Objektes.
        /// </summary>
        public override string Name
        {
            get { return ObjectName; }
        }
        //*************************************************************************************************************************
        #region INTERNAL MANAGER METHODES
        //*************************************************************************************************************************

        private void CollectClientActions()
        {
            // Clearing first leaves the manager holding exactly these three actions, in this
            // order, even if collection runs again.
            RemoveAllActions();
            AddNewAction(new ActionFederationModuleState());
            AddNewAction(new ActionFederationSettings());
            AddNewAction(new ActionFederationCertificate());
        }
        #endregion INTERNAL MANAGER METHODES
        //*************************************************************************************************************************
    }
}
