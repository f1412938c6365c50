/*
 * Provides one shared action manager for the log module on the client side, reached through
 * Instance. Its private constructor passes Administrator.IsAdmin to the base manager, then
 * registers a single ActionLogChange. Name and ModuleId return fixed strings.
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
	#region ActionManagerLog

	/// <summary>
	/// ActionManager for Log module client side..
	/// </summary>
	sealed class ActionManagerLog : ATVisualActionManager
	{
		/// <summary>
		/// Singleton instance of manager.
		/// </summary>
		public static readonly ActionManagerLog Instance = new ActionManagerLog();

		/// <summary>
		/// Static, so the manager's name can be read without the instance; Name returns this same
		/// string.
		/// </summary>
		public static string ObjectName
		{
			get { return @"ActionManager.Log"; }
		}


		/// <summary>
		/// The only call is the static Instance initializer, so Administrator.IsAdmin is read once,
		/// when the type is first initialized.
		/// </summary>
		private ActionManagerLog()
			: base( Administrator.IsAdmin )
		{
			CollectClientActions();
		}

		private void CollectClientActions()
		{
			// Runs before the add, so the action list holds only what this method registers.
			RemoveAllActions();

			AddNewAction( new ActionLogChange() );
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

	#endregion
}
