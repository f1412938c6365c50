/*
 * Deletes a config group either in a background task or synchronously, depending on the parameter.
 * Execute rejects a second delete of the same group while one is registered in
 * RunningAsyncOperations, then registers its own. ExecuteInternal removes any sub-resources,
 * deletes the group, writes begin and finish log entries, and removes the registration in its
 * finally block. GetActionInfo hides the action for groups of type "default" and for groups that
 * cannot be queried.
 */
using System;
using System.Threading.Tasks;

using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Visualization;

namespace CALBEREL.Atlas.Visualization.Config.ConfigGroup
{
	using Administrator = CALBEREL.Atlas.Config.Base.Administrator;
	using Branch = CALBEREL.Atlas.Config.Base.Branch;
	/// <summary>
	/// Action to delete a config group.
	/// </summary>
	[ATVisualActionLogging(LoggingEnabled = false)]
	[ATVisualActionType(ActionType = ATVisualActionTypes.Delete, ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.Default)]
	internal class ActionConfigGroupDelete : ActionBase
	{
		/// <summary>
		/// Creates a new instance of this action.
		/// </summary>
		internal ActionConfigGroupDelete() {}

		/// <summary>
		/// ID of this action.
		/// </summary>
		public override string ActionID => "ConfigGroup.ActionDelete";

		/// <summary>
		/// The descriptive name of this action.
		/// </summary>
		public override string DisplayName => ResX.Ids_ActionConfigGroupDelete;

		/// <summary>
		/// Executes the action with the specified context object and possibly parameter object.
		/// </summary>
		public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
		{
			try
			{
				// Parsing happens inside the try, so an unparsable id ends in the general catch
				// and comes back as an error result.
				CALBEREL.Atlas.ATGuid id = CALBEREL.Atlas.ATGuid.Parse(a_objectID);

				string runningName;

				// Another ConfigGroup operation registered for this id blocks the delete, and the
				// error names that operation.
				if ((runningName = RunningAsyncOperations.GetName(id, RunningAsyncOperationTypes.ConfigGroup)) != null)
				{
					return new ATVisualActionResultError(new ATVisualParamObjectError(ResX.Ids_ErrConfigGroupDelete_AlreadyRunning(runningName)));
				}

				// The entry stays until ExecuteInternal's finally removes it, so a repeated
				// request for the same group is refused in the meantime.
				RunningAsyncOperations.Add(id, RunningAsyncOperationTypes.ConfigGroup);

				// The caller's identity and role are read here and passed in, so the background
				// task logs with the values of the request that started it.
				string admin = ATAuthenticationServices.ClientIdentity.Fullname;
				bool roleSuperadmin = Administrator.HasRoleSuperadmin;

				// A null or non-boolean parameter, or a boolean true, runs in the background; only
				// an explicit false runs synchronously and returns the real outcome.
				if (!(a_param is ATVisualParamBoolean) || (a_param as ATVisualParamBoolean).Value)
				{
					Task.Run(() => {
						try
						{
							ExecuteInternal(id, admin, roleSuperadmin, runningAsync: true);
						}
						catch (Exception e)
						{
							LogConfig.Generic.LOG_ERROR("ActionConfigGroupDelete.Execute", e);
						}
					});

					// Ok is returned at once, the task's own result is discarded, and its
					// exceptions are only logged.
					return new ATVisualActionResultOk();
				}
				else
				{
					return ExecuteInternal(id, admin, roleSuperadmin, runningAsync: false);
				}
			}
			catch (ATSecurityException e)
			{
				// Security exceptions return their message to the caller without being logged.
				return new ATVisualActionResultError(new ATVisualParamObjectError(e.GetExceptionMessage()));
			}
			catch (Exception e)
			{
				LogConfig.Generic.LOG_ERROR("ActionConfigGroupDelete.Execute", e);
				return new ATVisualActionResultError(new ATVisualParamObjectError(e.Message));
			}
		}

		private IATVisualActionResult ExecuteInternal(CALBEREL.Atlas.ATGuid id, string admin, bool roleSuperadmin, bool runningAsync)
		{
			// name stays null until the query succeeds, so the finish entry is written only when
			// the begin entry could have been.
			string branchName = null;
			string name = null;

			try
			{
				ATConfigGroup configGroup = Branch.BranchManager.ConfigGroupQuery(id, false, false, false);
				branchName = Branch.BranchManager.BranchQuery(configGroup.GuidBranch, false).Name;
				name = configGroup.Name;

				ATVisualActionLogging.Log(ActionID, admin, ResX.Ids_ConfigGroupDelete_Begin(name), ResX.Ids_OrgRootContainerDisplayText + " > " + branchName, null, roleSuperadmin);

				// The group is deleted only after sub-resource cleanup reports Ok; otherwise the
				// cleanup result is returned and the group is kept.
				IATVisualActionResult result = CleanUpSubResources(id, runningAsync);

				if (result.Result == ATVisualServices.EnActionResult.Ok)
				{
					Branch.BranchManager.ConfigGroupDelete(id);
				}
				else
				{
					return result;
				}

				return new ATVisualActionResultOk();
			}
			finally
			{
				if (name != null)
				{
					ATVisualActionLogging.Log(ActionID, admin, ResX.Ids_ConfigGroupDelete_Finish(name), ResX.Ids_OrgRootContainerDisplayText + " > " + branchName, null, roleSuperadmin);
				}
				// This runs on success, failure or early return, so the group is not left blocked
				// for later deletes.
				RunningAsyncOperations.Remove(id, RunningAsyncOperationTypes.ConfigGroup);
			}
		}

		/// <summary>
		/// Gets an instance of ATVisualActionInfo that contains information about this action
		/// embedded in a particular context.
		/// </summary>
		public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
		{
			// The extra properties are added only when BuildVisualActionInfo has not already
			// hidden the action.
			ATVisualActionInfo actionInfo = BuildVisualActionInfo(a_objectType, "ConfigGroup.ObjectType");

			if (!Convert.ToBoolean(actionInfo.GetProperty("Hidden")))
			{
				IATBranchManager branchManager = null;
				ATConfigGroup configGroup = null;

				try
				{
					if ((branchManager = Branch.BranchManager) != null)
					{
						// Query failures are swallowed and leave configGroup null, which hides the
						// action below.
						configGroup = branchManager.ConfigGroupQuery(new CALBEREL.Atlas.ATGuid(a_objectID), false, true, false);
					}
				}
				catch {}

				// Groups of type "default" cannot be deleted through this action.
				if (configGroup == null || configGroup.Type == "default")
				{
					actionInfo.AddProperty("Hidden", true);
				}

				actionInfo.AddProperty("ConfirmText", ResX.Ids_ActionConfigGroupDeleteConfirm);
				actionInfo.AddProperty("HeaderMenuAction", true);
			}

			return actionInfo;
		}

		/// <summary>
		/// Gets a parameter object that contains information allowing to enter a set of parameters
		/// required for initially executing this action.
		/// </summary>
		public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
		{
			// No parameter is offered, and Execute treats a null parameter as a request to run in
			// the background.
			return null;
		}
	}
}
