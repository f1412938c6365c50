/*
 * Action manager for the administrator list as a whole, holding the multi-delete and create-new
 * actions rather than the per-entry ones. Like the single-entry manager, it is a lazily built
 * singleton whose base is given Base.Administrator.IsAdmin when the type is first touched.
 */
using CALBEREL.Atlas.Config;
using Base = CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Visualization;


namespace CALBEREL.Atlas.Visualization.Config.Administrator
{
	internal sealed class ActionManagerAdministratorContainer : ATVisualActionManager
	{
		#region public attributes

		public static string ObjectName
		{
			get
			{
				return "ActionManager.Administrator.Container";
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
			// Emptying the action list first keeps the set at exactly these two actions, even if
			// the method runs again.
			RemoveAllActions();

			AddNewAction(new ActionAdministratorDeleteMultiple());
			AddNewAction(new ActionAdministratorNew());
		}

		#endregion public functions

		#region constructor/destructor

		static public ActionManagerAdministratorContainer Instance
		{
			get
			{
				return instance;
			}
		}
		static private readonly ActionManagerAdministratorContainer instance;

		/// <summary>
		/// Runs once, the first time the type is used, so the value of IsAdmin passed to the base
		/// is fixed from then on.
		/// </summary>
		static ActionManagerAdministratorContainer()
		{
			instance = new ActionManagerAdministratorContainer();
		}

		private ActionManagerAdministratorContainer()
			: base(Base.Administrator.IsAdmin) // Determines whether the current admin can execute the action manager itself
		{
			CollectClientActions();
		}

		#endregion constructor/destructor
	}
}
