/*
 * Sets up the singleton action manager "ActionManager.LogModule" in the "ConfigModule" module,
 * passing Administrator.IsAdmin to the base manager. Its private constructor fills the action list
 * once, with the refresh action and the change-module action.
 */
using CALBEREL.Atlas;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Log;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.PushNotifications.Client.Wcf.Contracts;
using CALBEREL.Atlas.PushNotifications;
using System;
using System.Collections;
using System.Data;
using System.Xml.XPath;
using System.Reflection;
using System.Linq;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Visualization.Config.Log
{
	using Administrator = CALBEREL.Atlas.Config.Base.Administrator;
	/// <summary>
	/// ActionManager for Log.Module module client side..
	/// </summary>
	sealed class ActionManagerLogModule : ATVisualActionManager
	{
		/// <summary>
		/// Singleton instance of manager.
		/// </summary>
		public static readonly ActionManagerLogModule Instance = new ActionManagerLogModule();

		public static string ObjectName
		{
			get { return @"ActionManager.LogModule"; }
		}


		private ActionManagerLogModule()
			: base( Administrator.IsAdmin )
		{
			CollectClientActions();
		}

		private void CollectClientActions()
		{
			// Clearing first means the list holds exactly these two actions, even if
			// CollectClientActions runs again.
			RemoveAllActions();

			AddNewAction( new ActionLogRefresh() );

			AddNewAction( new ActionLogChangeModule() );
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
