/*
 * Deletes one branch, by default on a background task, and guards against a second delete of the
 * same branch. Execute registers the branch guid in RunningAsyncOperations. ExecuteInternal then
 * logs begin and finish, cleans up sub-resources, deletes the branch only if cleanup succeeded,
 * and removes the registration in its finally block. ActionBranchDeleteMultiple calls this action
 * by its ActionID with a false boolean parameter to force the synchronous path.
 */
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using System;

namespace CALBEREL.Atlas.Visualization.Config.Branch
{
    using Administrator = CALBEREL.Atlas.Config.Base.Administrator;
    [ATVisualActionLogging(LoggingEnabled = false)]
    [ATVisualActionType(ActionType = ATVisualActionTypes.Delete, ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.Administrator, IsContainerAction = false)]
    internal class ActionBranchDelete : ActionBranchBase
    {
        public ActionBranchDelete()
        {
        }

        public override string ActionID
        {
            get { return "Branch.ActionDelete"; }
        }

        public override string DisplayName
        {
            get { return ResX.Ids_MenuActionBranchDelete; }
        }

        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            try
            {
                var branchGuid = ATGuid.Parse(a_objectID);
                string runningOperationName = null;
                // A non-null name means a delete for this guid is already registered. The request
                // is then refused with that name instead of starting a second delete.
                if ((runningOperationName = RunningAsyncOperations.GetName(branchGuid, RunningAsyncOperationTypes.Delete)) != null)
                {
                    return new ATVisualActionResultError(new ATVisualParamObjectError(ResX.Ids_ErrBranchDelete_AlreadyRunning(runningOperationName)));
                }
                // The guid is registered before the task starts so that a concurrent request sees
                // it. ExecuteInternal's finally block removes it on both the background and inline
                // paths.
                RunningAsyncOperations.Add(branchGuid, RunningAsyncOperationTypes.Delete);
                // The caller's name and superadmin role are captured on the request thread and
                // passed in, rather than being read inside the background task.
                var admin = ATAuthenticationServices.ClientIdentity.Fullname;
                var roleSuperadmin = Administrator.HasRoleSuperadmin;
                // Any parameter that is not an ATVisualParamBoolean, including null, or a true one
                // runs the delete in the background and returns OK at once. Only an explicit false
                // runs it inline and returns its real result.
                if (!(a_param is ATVisualParamBoolean m) || m.Value)
                {
                    System.Threading.Tasks.Task.Run(() =>
                    {
                        // Errors inside the background task cannot reach the caller, so they are
                        // only logged.
                        try
                        {
                            ExecuteInternal(branchGuid, admin, roleSuperadmin, true);
                        }
                        catch (Exception e)
                        {
                            CALBEREL.Atlas.Config.LogConfig.Generic.LOG_ERROR(nameof(ActionBranchDelete) + "." + nameof(Execute), e);
                        }
                    });
                    return new ATVisualActionResultOk();
                }
                return ExecuteInternal(branchGuid, admin, roleSuperadmin, false);
            }
            catch (ATSecurityException se)
            {
                return new ATVisualActionResultError(new ATVisualParamObjectError(ResX.Ids_ErrBranchDeleteException + se.GetExceptionMessage()));
            }
            catch (Exception e)
            {
                CALBEREL.Atlas.Config.LogConfig.Generic.LOG_ERROR(nameof(ActionBranchDelete) + "." + nameof(Execute), e);
                return new ATVisualActionResultError(new ATVisualParamObjectError(ResX.Ids_ErrBranchDeleteException + e.Message));
            }
        }

        private IATVisualActionResult ExecuteInternal(ATGuid guid, string admin, bool roleSuperadmin, bool runningAsync)
        {
            string branchName = null;
            try
            {
                // branchName stays null if the query throws. That suppresses the finish log entry
                // below, while the registration is still removed.
                branchName = CALBEREL.Atlas.Config.Base.Branch.BranchManager.BranchQuery(guid, false).Name;
                Visualization.ATVisualActionLogging.Log(ActionID, admin, ResX.Ids_BranchDelete_Begin(branchName), ResX.Ids_OrgRootContainerDisplayText, null, roleSuperadmin);

                var cleanupResult = CleanUpSubResources(guid, runningAsync);
                // The branch itself is deleted only after CleanUpSubResources reports OK.
                // Otherwise that result is returned and the branch remains.
                if (cleanupResult.Result == ATVisualServices.EnActionResult.OK)
                {
                    CALBEREL.Atlas.Config.Base.Branch.BranchManager.BranchDelete(guid);
                }
                else
                {
                    return cleanupResult;
                }

                return new ATVisualActionResultOk();
            }
            finally
            {
                if (branchName != null)
                {
                    Visualization.ATVisualActionLogging.Log(ActionID, admin, ResX.Ids_BranchDelete_Finish(branchName), ResX.Ids_OrgRootContainerDisplayText, null, roleSuperadmin);
                }
                RunningAsyncOperations.Remove(guid, RunningAsyncOperationTypes.Delete);
            }
        }

        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, Object a_objectInfo)
        {
            var visualActionInfo = BuildVisualActionInfo(a_objectType, new[] { "Branch.ObjectType" });
            // Non-superadmins get the action marked hidden. The confirmation text and header-menu
            // flag are added in every case.
            if (!Administrator.HasRoleSuperadmin)
            {
                visualActionInfo.AddProperty("Hidden", true);
            }
            visualActionInfo.AddProperty("ConfirmText", ResX.Ids_ConfirmDeleteBranch);
            visualActionInfo.AddProperty("HeaderMenuAction", true);
            return visualActionInfo;
        }

        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID) { return null; }
    }
}
