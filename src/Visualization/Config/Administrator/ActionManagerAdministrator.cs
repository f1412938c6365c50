/*
 * Action manager for a single administrator entry, offering its Properties and Delete actions. One
 * instance is built by the static constructor and shared through Instance; the private constructor
 * passes Base.Administrator.IsAdmin to the base class and then registers the actions.
 */
using CALBEREL.Atlas.Config;
using Base = CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Visualization;


namespace CALBEREL.Atlas.Visualization.Config.Administrator
{
	internal sealed class ActionManagerAdministrator : ATVisualActionManager
	{
		#region public attributes

		public static string ObjectName
		{
			get
			{
				return "ActionManager.Administrator";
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
			// Clearing first means a repeated call rebuilds the list and does not add duplicate
			// actions.
			RemoveAllActions();
			
			AddNewAction(new ActionAdministratorProperties());
			AddNewAction(new ActionAdministratorDelete());
		}

		#endregion public functions

		#region constructor/destructor

		static public ActionManagerAdministrator Instance
		{
			get
			{
				return instance;
			}
		}
		static private readonly ActionManagerAdministrator instance;

		/// <summary>
		/// A static constructor runs once per type, so IsAdmin is read only at that moment, not for
		/// each later caller.
		/// </summary>
		static ActionManagerAdministrator()
		{
			instance = new ActionManagerAdministrator();
		}

		private ActionManagerAdministrator()
			: base(Base.Administrator.IsAdmin) // Determines whether the current admin can execute the action manager itself
		{
			CollectClientActions();
		}

		#endregion constructor/destructor
	}
}
