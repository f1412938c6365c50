/*
 * Locks a list of users, given as GUID strings in the parameter object, with a fixed lock
 * description. GetParameter supplies no parameter object, so the caller must provide one. Execute
 * rejects any other parameter type with a wrong-object-type error and turns failures into error
 * results instead of throwing.
 */
using System;
using CFG = CALBEREL.Atlas.Config;
using CFGBase = CALBEREL.Atlas.Config.Base;
using ATS = CALBEREL.Atlas.Security;


namespace CALBEREL.Atlas.Visualization.Config
{
    [ATVisualActionType(ActionType = ATVisualActionTypes.ResourceEnumeration)]
    internal class ActionPasswordComplexityLockUserList : ActionBase
    {
        public ActionPasswordComplexityLockUserList()
        {
        }

        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            return null;
        }

        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            CFGPasswordComplexityLockUserList paramObject = a_param as CFGPasswordComplexityLockUserList;
            if (paramObject == null)
            {
                return new ATVisualActionResultError(new ATVisualParamObjectError(CFG.Base.ResX.Ids_ErrActionWrongObjectType));
            }

            try
            {
                var userManager = CFGBase.User.UserManager;

                // Every user in the list gets the same localized lock description.
                string lockDescription = CFG.Base.ResX.Ids_PasswordComplexityLockUser;
                // Users are locked one at a time; if a later lock throws, earlier users stay
                // locked and the error result covers the whole call.
                foreach (string userGuid in paramObject.UserGuids)
                {
                    userManager.UserSetInterlock(new ATGuid(userGuid), lockDescription);
                }

                return new ATVisualActionResultOk();
            }
            catch (ATS.ATSecurityException exc)
            {
                // Security failures return their message but, unlike other exceptions, are not
                // logged.
                return new ATVisualActionResultError(new ATVisualParamObjectError(exc.GetExceptionMessage()));
            }
            catch (Exception ex)
            {
                CFG.LogConfig.Generic.LOG_ERROR("ActionPasswordComplexityLockUser.Execute", ex);

                return new ATVisualActionResultError(new ATVisualParamObjectError(ex.Message));
            }
        }

        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            // The action is offered only for objects of the password complexity type.
            return BuildVisualActionInfo(a_objectType,
                new string[] { "AtlasServer.PasswordComplexity" });
        }

        public override string ActionID => "PasswordComplexity.ActionIdLockUserList";

        public override string DisplayName => "";
    }
}
