/*
 * Shows and saves the properties of an existing branch. GetParameter loads the branch by the guid
 * in a_objectID, fills a CFGBranch and attaches a change listener. Execute writes the form back
 * with BranchUpdate only when the form reports a change. GetGenericParameter reuses GetParameter
 * to expose just Name and Description.
 */
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Visualization.Config.Branch
{
    using Administrator = CALBEREL.Atlas.Config.Base.Administrator;
    [ATVisualActionType(ActionType = ATVisualActionTypes.Properties, ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.Administrator, IsContainerAction = false)]
    internal class ActionBranchProperties : ActionBranchBase
    {
        public ActionBranchProperties()
        {
        }

        public override string ActionID
        {
            get { return "Branch.ActionProperties"; }
        }

        public override string DisplayName
        {
            get { return ResX.Ids_MenuActionBranchProperties; }
        }

        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            CFGBranch configuredObject = a_param as CFGBranch;

            try
            {
                if (configuredObject != null)
                {
                    // An unchanged form skips the query and update entirely and returns OK with
                    // the form as submitted.
                    if (configuredObject.HasChanged())
                    {
                        IATBranchManager branchManager = CALBEREL.Atlas.Config.Base.Branch.BranchManager;

                        if (branchManager != null)
                        {
                            // The stored branch is queried fresh, so any branch fields that
                            // InitBranchFromParam does not set keep their stored values.
                            var branch = branchManager.BranchQuery(new ATGuid(a_objectID), false);
                            // The form Id came from the stored branch, so the guid is replaced
                            // only if that Id is the empty guid string.
                            InitBranchFromParam(branch, configuredObject);
                            branchManager.BranchUpdate(branch);
                        }
                    }
                }
            }
            catch (ATSecurityException se)
            {
                return new ATVisualActionResultError(new ATVisualParamObjectError(se.GetExceptionMessage()));
            }
            catch (System.Exception e)
            {
                CALBEREL.Atlas.Config.LogConfig.Generic.LOG_ERROR("ActionOrganisationunitProperties.Execute", e);
                return new ATVisualActionResultError(new ATVisualParamObjectError(e.Message));
            }
            return new ATVisualActionResultOk(configuredObject);
        }

        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            var visualActionInfo = BuildVisualActionInfo(a_objectType, new[] { "Branch.ObjectType" });
            if (!Administrator.HasRoleSuperadmin)
            {
                // Non-superadmins get the action hidden; the header-menu flag is set either way.
                visualActionInfo.AddProperty("Hidden", true);
            }
            visualActionInfo.AddProperty("HeaderMenuAction", true);
            return visualActionInfo;
        }

        public override ATVisualParamGeneric GetGenericParameter(string a_containerID, string a_objectID)
        {
            // Passes null for the container because GetParameter uses only the object id.
            CFGBranch cfgBranch = (CFGBranch)GetParameter(null, a_objectID);

            Dictionary<string, ATVisualGenericParameter> genericParameterList = new Dictionary<string, ATVisualGenericParameter>();
            genericParameterList.Add("Name", new ATVisualGenericParameter("Name", "System.String", cfgBranch.Name));
            genericParameterList.Add("Description", new ATVisualGenericParameter("Description", "System.String", cfgBranch.Description));
            return new ATVisualParamGeneric(genericParameterList);
        }

        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            CFGBranch returnParam = new CFGBranch();

            IATBranchManager branchManager = CALBEREL.Atlas.Config.Base.Branch.BranchManager;

            if (branchManager != null)
            {
                InitParamFromBranch(branchManager.BranchQuery(new ATGuid(a_objectID), false) , returnParam);
            }

            // The listener is attached only after the fields are filled. Execute later consults
            // HasChanged on this form to decide whether anything is saved.
            returnParam.AddChangeListener();
            return returnParam;
        }
    }
}
