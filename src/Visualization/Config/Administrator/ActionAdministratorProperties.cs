/*
 * Defines the default action that edits an existing administrator in an OK/Cancel dialog.
 * GetParameter loads the administrator by its GUID, fills a CFGAdministrator with
 * InitParamFromAdmin and then adds a change listener. Execute saves only when HasChanged reports
 * an edit: it queries the administrator again, applies param with InitAdminFromParam and calls
 * AdminUpdate.
 */
using System;
using CALBEREL.Atlas.Config;
using Base = CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Visualization;


namespace CALBEREL.Atlas.Visualization.Config.Administrator
{
	using User = CALBEREL.Atlas.User;
	[ATVisualActionTypeAttribute(ActionType = ATVisualActionTypes.AdministratorProperties, ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.Inherited)]
	internal class ActionAdministratorProperties : ActionAdministratorBase
	{
		#region constructor/destructor

		internal ActionAdministratorProperties()
		{
		}
		#endregion constructor/destructor

		#region ATVisualAction

		public override string ActionID
		{
			get
			{
				return "Administrator.ActionIdProperties";
			}
		}

		public override string DisplayName
		{
			get
			{
				return Base.ResX.Ids_ActionAdministratorProperties;
			}
		}

		public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
		{
			CFGAdministrator param;

			param = a_param as CFGAdministrator;
			
			try
			{
				// A null or unchanged param, or a missing manager, skips the update and still
				// returns Ok with the same param.
				if (param != null && param.HasChanged())
				{
					User.IATAdministratorManager manager;

					if ((manager = Base.Administrator.AdministratorManager) != null)
					{
						User.ATAdministrator admin;

						// The administrator is loaded again here instead of reused from
						// GetParameter, with the same ClientConfigShowInternalBranches flag that
						// GetParameter passes.
						admin = manager.AdminQuery(new ATGuid(a_objectID), Atlas.Config.ATConfigFile.ClientConfigShowInternalBranches);
						InitAdminFromParam(admin, param);
						manager.AdminUpdate(admin);
					}
				}
			}
			catch (Security.ATSecurityException ex1)
			{
				// Failures come back as an error result: security errors through
				// GetExceptionMessage, any other exception through its Message.
				return new ATVisualActionResultError(new ATVisualParamObjectError(ex1.GetExceptionMessage()));
			}
			catch (Exception ex2)
			{
				return new ATVisualActionResultError(new ATVisualParamObjectError(ex2.Message));
			}

			return new ATVisualActionResultOk(param);
		}

		public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
		{
			ATVisualActionInfo actionInfo;

			actionInfo = new ATVisualActionInfo(ActionID, DisplayName);
			actionInfo.AddProperty(ATVisualActionInfo.SYS_VISUAL_ACTION_PROPERTY_DEFAULT_ACTION, true);
			actionInfo.AddProperty(ATVisualServices.SYS_VISUAL_ACTION_PROPERTY_DISPLAYSTYLE, ATVisualServices.EnDisplayStyle.DialogOkCancel);

			return actionInfo;
		}

		public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
		{
			CFGAdministrator param;
			User.IATAdministratorManager manager;
			
			param = new CFGAdministrator();

			if ((manager = Base.Administrator.AdministratorManager) != null)
			{
				InitParamFromAdmin(manager.AdminQuery(new ATGuid(a_objectID), Atlas.Config.ATConfigFile.ClientConfigShowInternalBranches), param);
			}

			// Runs after InitParamFromAdmin, and also when no manager is set, in which case param
			// stays empty.
			param.AddChangeListener();

			return param;
		}

		#endregion ATVisualAction
	}
}
