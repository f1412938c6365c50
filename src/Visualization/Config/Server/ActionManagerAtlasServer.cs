/*
 * Provides the single action manager for the server-settings module. The static constructor
 * creates the one instance, and Instance and the public field both return that object. The private
 * constructor hands the administrator check to the base manager and then registers the four server
 * actions.
 */
using CALBEREL.Atlas.Security;

namespace CALBEREL.Atlas.Visualization.Config.Server
{
	internal sealed class ActionManagerAtlasServer : ATVisualActionManager
	{
		public static ActionManagerAtlasServer instance;

		static ActionManagerAtlasServer()
		{
			instance = new ActionManagerAtlasServer();
		}

		#region Construction 

		private ActionManagerAtlasServer() : base(CALBEREL.Atlas.Config.Base.Administrator.IsAdmin)
		{
			CollectClientActions();
		}
		
		#endregion
		    
        public static ActionManagerAtlasServer Instance
		{
			get
			{
				return instance;
			}
		}

		public static string ObjectName
		{
			get
			{
				return "ActionManager.AtlasServer";
			}
		}

		public override string ModuleId
		{
			get
			{
				return "ConfigModule"; 
			}
		}

        public override string Name
        {
            get
            {
                return ObjectName; 
            }
        }
        
        private void CollectClientActions()
		{
			// Clearing first means the manager ends up holding exactly the four actions added
			// below.
			RemoveAllActions();			
			
			AddNewAction(new ActionServerInformation());
			AddNewAction(new ActionServerSettings());
			AddNewAction(new ActionEMailGatewayRunning());
            AddNewAction(new ActionEMailGatewaySettings());
		}
	}
}
