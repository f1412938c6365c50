/*
 * Holds the fixed set of actions offered on a single connector: properties, delete, configuration
 * and start. One shared instance is created by the static field initializer. Its constructor
 * passes the admin check to the base manager, clears the action list and then adds the four
 * standard actions.
 */
using System;

using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Config.Base;
using System.Security.AccessControl;


namespace CALBEREL.Atlas.Visualization.Config.Connector
{
    using Administrator = CALBEREL.Atlas.Config.Base.Administrator;
    sealed class ActionManagerConnector : ATVisualActionManager
    {
        public static readonly ActionManagerConnector Instance = new ActionManagerConnector();

        public static String ObjectName
        {
            get { return "ActionManager.Connector"; }
        }


        private ActionManagerConnector()
            : base(Administrator.IsAdmin)
        {
            // Must run before the adds: it only clears the list, so calling it afterwards would
            // drop the standard actions.
            this.CollectClientActions();

            //Standardaktionen
            this.AddNewAction(new ActionConnectorProperty());
            this.AddNewAction(new ActionConnectorDelete());
            this.AddNewAction(new ActionConnectorConfiguration());
            this.AddNewAction(new ActionConnectorStart());
        }


        private void CollectClientActions()
        {
            this.RemoveAllActions();
        }


        public override string Name
        {
            get { return ObjectName; }
        }

        public override string ModuleId
        {
            get { return "ConfigModule"; }
        }
    }
}
