/*
 * Deletes one administrator, picked by the object ID passed to Execute, through the administrator
 * manager, and turns any exception into an error result instead of letting it escape.
 * GetActionInfo describes the action to the client: a confirm text and an OK/Cancel dialog style.
 * It also hides the action for the protected accounts. GetParameter returns null, so the action
 * has no input form.
 */
using System;
using CALBEREL.Atlas.Config;
using Base = CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Visualization;


namespace CALBEREL.Atlas.Visualization.Config.Administrator
{
	using User = CALBEREL.Atlas.User;
	[ATVisualActionTypeAttribute(ActionType = ATVisualActionTypes.AdministratorDelete, ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.Inherited)]
	internal class ActionAdministratorDelete : ActionAdministratorBase
	{
		#region constructor/destructor

		internal ActionAdministratorDelete()
		{
		}

		#endregion constructor/destructor

		#region ATVisualAction

		public override string ActionID
		{
			get
			{
				return "Administrator.ActionIdDelete";
			}
		}

		public override string DisplayName
		{
			get
			{
				return Base.ResX.Ids_ActionAdministratorDelete;
			}
		}

		/// <summary>
		/// a_objectID must be a GUID string that new ATGuid accepts; a bad value ends up in the
		/// general catch as an error result. If no manager is available, nothing is deleted and the
		/// method falls through to the Ok result.
		/// </summary>
		public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
		{
			try
			{
				User.IATAdministratorManager manager;

				if ((manager = Base.Administrator.AdministratorManager) != null)
				{
					manager.AdminDelete(new ATGuid(a_objectID));
				}
			}
			catch (Security.ATSecurityException ex1)
			{
				// Security failures take their text from GetExceptionMessage. This catch has to
				// stay above the general Exception catch, or it would never be reached.
				return new ATVisualActionResultError(new ATVisualParamObjectError(ex1.GetExceptionMessage()));
			}
			catch (Exception ex2)
			{
				return new ATVisualActionResultError(new ATVisualParamObjectError(ex2.Message));
			}

			return new ATVisualActionResultOk();
		}

		public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
		{
			ATVisualActionInfo actionInfo;

			actionInfo = new ATVisualActionInfo(ActionID, DisplayName);
			actionInfo.AddProperty(ATVisualServices.SYS_VISUAL_ACTION_PROPERTY_CONFIRM_TEXT, Base.ResX.Ids_ActionAdministratorDeleteConfirm);
			actionInfo.AddProperty(ATVisualServices.SYS_VISUAL_ACTION_PROPERTY_DISPLAYSTYLE, ATVisualServices.EnDisplayStyle.DialogOkCancel);

			// Do not allow to delete the default admin or the current admin
			if (a_objectID.Equals("00000000-0000-0000-0000-000000000004") ||
				a_objectID.Equals(Security.ATAuthenticationServices.ClientIdentity.UserGuid.ToString()))
			{
				actionInfo.AddProperty(ATVisualActionInfo.SYS_VISUAL_ACTION_PROPERTY_HIDDEN, true);
			}

			return actionInfo;
		}

		public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
		{
			// Null tells the caller there are no parameters to edit before Execute.
			return null;
		}

		#endregion ATVisualAction
	}
}
