/*
 * Deletes a batch of administrator entries picked in a multi-select. Execute casts the parameter
 * to a multi-select object and dispatches the single-delete action through the administrator
 * action manager once per selected GUID. A fixed GUID and the caller's own user GUID are skipped,
 * so neither is ever passed on. The first thrown exception ends the loop and becomes an error
 * result, and entries deleted before it stay deleted. GetActionInfo adds a confirmation text and a
 * global-resource flag.
 */
using System;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Security;
using System.Data.Entity;

namespace CALBEREL.Atlas.Visualization.Config.Administrator
{
	[ATVisualActionType(
		ActionType = ATVisualActionTypes.TypeModify,
		ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.AuthenticationLevelDefault)]
	[ATVisualActionLogging(LoggingEnabled = false)]
	internal class ActionAdministratorDeleteMultiple : ActionAdministratorBase
	{
		internal ActionAdministratorDeleteMultiple()
		{
		}

		public override string ActionID
		{
			get
			{
				return "Administrator.Container.ActionIdDeleteMultiple";
			}
		}

		public override string DisplayName
		{
			get
			{
				return ResX.Ids_ActionAdministratorDelete;
			}
		}

		public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
		{
			try
			{
				// The cast throws if a_param is null or of another type, and the general catch
				// turns that into an error result.
				foreach (string oGuid in ((ATVisualParamObjectMultiSelect)a_param).ObjectGuids)
				{
                    if (oGuid.Equals("00000000-0000-0000-0000-000000000004") == false)					
					{
                        // This is an ordinal, case-sensitive string compare against
                        // Guid.ToString(), which gives lowercase hyphenated text. The same GUID
                        // written in uppercase would therefore not match and would be deleted.
                        if (oGuid.Equals(ATAuthenticationServices.ClientIdentity.UserGuid.ToString()) == false)
                        {
                            // Each delete runs the separate "Administrator.ActionIdDelete" action
                            // by id, and its returned result is ignored. An error result from it
                            // does not stop the loop; only a thrown exception does.
                            ActionManagerAdministrator.Instance.ExecuteAction(null, oGuid, null, "Administrator.ActionIdDelete", null);
                        }
					}
				}
			}
			catch (ATSecurityException e)
			{
				// Security failures report GetExceptionMessage() instead of Message. This catch
				// has to stay ahead of the general Exception catch.
				return new ATVisualActionResultError(new ATVisualParamObjectError(e.GetExceptionMessage()));
			}
			catch (Exception e)
			{
				return new ATVisualActionResultError(new ATVisualParamObjectError(e.Message));
			}

			return new ATVisualActionResultOk();
		}

		public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
		{
			ATVisualActionInfo info = new ATVisualActionInfo(this.ActionID, this.DisplayName);
            info.AddProperty("ConfirmText", ResX.Ids_ActionAdministratorDeleteConfirmMultiple);
            info.AddProperty("Action.Global.Resource", true);			
            return info;
		}

		public override IATVisualParamObject  GetParameter(string a_containerID, string a_objectID)
		{
			// No parameter is built here; the selection arrives in Execute as the multi-select
			// object.
			return null;
		}
	}
}
