/*
 * Creates a new branch from the CFGBranch form. GetParameter seeds the form from a blank branch
 * returned by BranchGetNew. Execute asks the branch manager for a new branch with the submitted
 * name and description, copies the form onto it, and stores it. It then writes the resulting guid
 * back into the form returned to the caller.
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
    [ATVisualActionType(ActionType = ATVisualActionTypes.New, ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.Administrator, IsContainerAction = true)]
    internal class ActionBranchNew : ActionBranchBase
    {
        public ActionBranchNew()
        {
        }

        public override string ActionID
        {
            get { return "ContainerOrganizationRoot.ActionIdBranchNew"; }
        }

        public override string DisplayName
        {
            get { return ResX.Ids_MenuActionBranchNew; }
        }

        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            CFGBranch createdObject = a_param as CFGBranch;

            try
            {
                // If the parameter is not a CFGBranch or no branch manager is available, nothing
                // is created and OK is still returned.
                if (createdObject != null)
                {
                    IATBranchManager branchManager = CALBEREL.Atlas.Config.Base.Branch.BranchManager;

                    if (branchManager != null)
                    {
                        ATBranch newBranch = branchManager.BranchGetNew(createdObject.Name, createdObject.Description);
                        // Applies the function flags and, when the form Id is the empty guid
                        // string, assigns a fresh ObjectGuid before BranchCreateNew stores the
                        // branch.
                        InitBranchFromParam(newBranch, createdObject);
                        branchManager.BranchCreateNew(newBranch);
                        // Writes the branch's guid back so that the OK result carries the Id of
                        // the created branch.
                        createdObject.Id = newBranch.ObjectGuid.ToString();
                    }
                }
            }
            catch (ATSecurityException se)
            {
                return new ATVisualActionResultError(new ATVisualParamObjectError(se.GetExceptionMessage()));
            }
            catch (System.Exception e)
            {
                CALBEREL.Atlas.Config.LogConfig.Generic.LOG_ERROR("ActionBranchNew.Execute", e);
                return new ATVisualActionResultError(new ATVisualParamObjectError(e.Message));
            }
            return new ATVisualActionResultOk(createdObject);
        }

        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            var visualActionInfo = BuildVisualActionInfo(a_objectType, new[] { "ContainerOrganizationRoot.ObjectType" });
            // Visible only to superadmins; everyone else sees the action hidden.
            if (!Administrator.HasRoleSuperadmin)
            {
                visualActionInfo.AddProperty("Hidden", true);
            }
            return visualActionInfo;
        }

        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            CFGBranch returnParam = new CFGBranch();

            IATBranchManager branchManager = CALBEREL.Atlas.Config.Base.Branch.BranchManager;

            if (branchManager != null)
            {
                // Seeds the form with an empty name and description, so it shows defaults plus the
                // field metadata from InitParamFromBranch.
                InitParamFromBranch(branchManager.BranchGetNew(string.Empty, string.Empty), returnParam);
            }
            return returnParam;
        }
    }
}
