/*
 * Action manager for administrator log entries, registering only the details action. The logging
 * attribute on the class switches off logging for these actions. The manager is still created once
 * as a shared instance, with the base given Base.Administrator.IsAdmin at that time.
 */
using System;
using CALBEREL.Atlas.Config;
using Base = CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.EfDataModel;
using CALBEREL.Atlas.Visualization;


namespace CALBEREL.Atlas.Visualization.Config.Administrator
{
    [ATVisualActionLogging(LoggingEnabled = false)] // There is no logging for actions managed by this manager
	internal sealed class ActionManagerAdministratorLog : ATVisualActionManager
	{
		#region public attributes

		public static string ObjectName
		{
			get
			{
				return "ActionManager.AdministratorLog";
			}
		}

		public override string ModuleId
		{
			get
			{
				return FixedIds.ModuleIdConfigModule;
			}
		}

		public override string Name
		{
			get
			{
				return ObjectName;
			}
		}

		#endregion public attributes

		#region public functions

		private void CollectClientActions()
		{
			// Resetting the list before adding keeps LogDetails as the only action, even if this
			// method runs again.
			RemoveAllActions();

			AddNewAction(new ActionAdministratorLogDetails());
		}

		#endregion public functions

		#region constructor/destructor

		static public ActionManagerAdministratorLog Instance
		{
			get
			{
				return instance;
			}
		}
		static private readonly ActionManagerAdministratorLog instance;

		/// <summary>
		/// The static constructor fixes the instance, and the IsAdmin value it carries, when the
		/// type is first accessed.
		/// </summary>
		static ActionManagerAdministratorLog()
		{
			instance = new ActionManagerAdministratorLog();
		}

		private ActionManagerAdministratorLog()
			: base(Base.Administrator.IsAdmin) // Determines whether the current admin can execute the action manager itself
		{
			CollectClientActions();
		}

		#endregion constructor/destructor
	}
}
