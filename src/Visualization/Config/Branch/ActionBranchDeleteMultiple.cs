/*
 * Deletes several selected branches one after another on a single background task, reusing the
 * single-branch delete action for each one. Execute refuses the whole batch if any selected branch
 * already has a delete registered. It then registers all of them and returns OK before any
 * deletion runs.
 */
using System.Linq;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.ExtensionMethods.String;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;

namespace CALBEREL.Atlas.Visualization.Config.Branch
{
    [ATVisualActionLogging(LoggingEnabled = false)]
    [ATVisualActionType(ActionType = ATVisualActionTypes.Delete, ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.Administrator, IsContainerAction = true)]
    class ActionBranchDeleteMultiple : ATVisualAction
    {
        internal ActionBranchDeleteMultiple()
        {
        }

        public override string ActionID
        {
            get { return "ContainerOrganizationRoot.ActionIdBranchDeleteMultiple"; }
        }

        public override string DisplayName
        {
            get { return ResX.Ids_ActionBranchDeleteMultiple; }
        }

        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            try
            {
                // a_param must be a multi-select object. Any other type throws here and comes back
                // as an error result from the general catch.
                var paramObjectMultiSelect = (ATVisualParamObjectMultiSelect)a_param;
                var branchGuids = paramObjectMultiSelect.ObjectGuids.Select(g => new ATGuid(g)).ToArray();
                string[] runningOperationNames = null;
                if ((runningOperationNames = RunningAsyncOperations.GetNames(branchGuids, branchGuids.Select(g => RunningAsyncOperationTypes.Delete).ToArray())).Any())
                {
                    // One running name uses the single-branch message. Several names are joined
                    // into one string with the Concat extension for the plural message.
                    return runningOperationNames.Length.Equals(1) ? 
                        new ATVisualActionResultError(new ATVisualParamObjectError(ResX.Ids_ErrBranchDelete_AlreadyRunning(runningOperationNames[0]))) :
                        new ATVisualActionResultError(new ATVisualParamObjectError(ResX.Ids_ErrBranchDeleteMultiple_AlreadyRunning(runningOperationNames.Concat("\"", "\""))));
                }
                // All guids are registered up front, so a parallel request for any of them is
                // refused while the batch is queued.
                RunningAsyncOperations.Add(branchGuids, branchGuids.Select(g => RunningAsyncOperationTypes.Delete).ToArray());
                System.Threading.Tasks.Task.Run(() =>
                {
                    foreach (var g in branchGuids)
                    {
                        // The registration is removed just before each call because
                        // Branch.ActionDelete refuses a guid that is still registered. That action
                        // then registers and removes its own entry.
                        RunningAsyncOperations.Remove(g, RunningAsyncOperationTypes.Delete);
                        // Passing false makes the single delete run inline, so branches are
                        // deleted strictly in selection order within this task.
                        ActionManagerContainer.Instance.ExecuteAction(null, g.ToString(), null, "Branch.ActionDelete", new ATVisualParamBoolean(false));
                    }
                });
            }
            catch (ATSecurityException se)
            {
                return new ATVisualActionResultError(new ATVisualParamObjectError(se.GetExceptionMessage()));
            }
            catch (System.Exception e)
            {
                return new ATVisualActionResultError(new ATVisualParamObjectError(e.Message));
            }
            return new ATVisualActionResultOk();
        }

        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            var visualActionInfo = new ATVisualActionInfo(ActionID, DisplayName);
            visualActionInfo.AddProperty("ConfirmText", ResX.Ids_ActionBranchDeleteConfirmMultiple);
            // Always hidden, unlike the single delete, which is hidden only for non-superadmins.
            visualActionInfo.AddProperty("Hidden", true);
            visualActionInfo.AddProperty("Action.Global.Resource", true);
            return visualActionInfo;
        }

        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            return null;
        }
    }
}
