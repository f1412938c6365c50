/*
 * Deletes every user in a multi-selection by running the single-user delete action through
 * ActionManagerUser for each selected object. Failed deletes are counted, and a single error
 * result carrying that count is returned. Objects of other types in the selection are ignored, and
 * GetParameter supplies no parameter.
 */
using System;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Visualization.Config.User;

namespace CALBEREL.Atlas.Visualization.Config
{
    /// <summary>
    /// This action is a helper action to delete multiple users.
    /// 
    /// The action is executed on the group and overhands the array of selected user IDs.
    /// 
    /// Each user will be deleted through the ActionUserDelete.
    /// </summary>
    [ATVisualActionTypeAttribute(ActionType = ATVisualActionTypes.Container, IsContainerAction = true)]
    [ATVisualActionLogging(LoggingEnabled = false)]
    internal class ActionUserDeleteMultiple : ActionBase
    {
        internal ActionUserDeleteMultiple()
            : base()
        {
        }

        public override string ActionID
        {
            get
            {
                return "User.ActionIdDeleteMultiple";
            }
        }

        public override string DisplayName
        {
            get
            {
                return ResX.Ids_DeleteContainerResources;
            }
        }

        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            // A non-null parameter of another type makes this cast throw outside any try block. A
            // null parameter passes the cast and is handled by the check below.
            var l_param = (ATVisualParamObjectMultiSelect)a_param;
            var errorCount = 0;

            // With no parameter, nothing is deleted and the result is Ok.
            if (a_param != null)
            {
                IATVisualActionResult actionResult = null;
                foreach (ATVisualObjectInfo obj in l_param.Objects.Values)
                {
                    try
                    {
                        // Selected objects of any other type are skipped and are not counted as
                        // errors.
                        if (obj.ObjectType == "User.ObjectType")
                        {
                            // Each user is deleted with its own parent ID, so a selection may span
                            // several containers. The delete action is given no parameter object.
                            actionResult = ActionManagerUser.Instance.ExecuteAction(obj.ParentID, obj.ID, "User.ObjectType", "User.ActionDelete", null);
                            if (actionResult.Result == ATVisualServices.EnActionResult.Error)
                            {
                                // Both an error result and an exception count as one failed
                                // delete, and the loop continues with the next object. For
                                // example, five selected users with one error result and one
                                // exception give a count of 2, and the message reports "2".
                                errorCount++;
                            }
                        }
                    }
                    catch
                    {
                        errorCount++;
                    }
                }
            }

            if (errorCount > 0)
            {
                // at least one of the selected resources could not be deleted
                return new ATVisualActionResultError(new ATVisualParamObjectError(ResX.Ids_ErrorDeleteContainerResources((errorCount).ToString())));
            }

            return new ATVisualActionResultOk();
        }

        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            var actionInfo = new ATVisualActionInfo(this.ActionID, this.DisplayName);
            // The client starts this action through this script call with its action ID.
            actionInfo.AddProperty("ClientScript", "configGroupAddOnGuiController.DeleteUsers(\"%ActionID%\")");
            actionInfo.AddProperty("DisplayStyle", ATVisualServices.EnDisplayStyle.None);
            actionInfo.AddProperty("Action.Global.Resource", true);
            return actionInfo;
        }

        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            // No parameter object is offered; the selection reaches Execute as its
            // ATVisualParamObjectMultiSelect parameter.
            return null;
        }
    }
}
