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
                var visualParamObjectError = new ATVisualParamObjectError(CFG.Base.ResX.Ids_ErrActionWrongObjectType);
                ATVisualActionResultError visualActionResultError = new ATVisualActionResultError(visualParamObjectError);

                return visualActionResultError;
            }

            try
            {
                var prop = CFGBase.User.UserManager;

                string password = CFG.Base.ResX.Ids_PasswordComplexityLockUser;
                foreach (string userGuid in paramObject.UserGuids)
                {
                    ATGuid guid = new ATGuid(userGuid);
                    prop.UserSetInterlock(guid, password);
                }

                return new ATVisualActionResultOk();
            }
            catch (ATS.ATSecurityException exc)
            {
                string errorMessage = exc.GetExceptionMessage();

                var visualParamObjectError = new ATVisualParamObjectError(errorMessage);
                ATVisualActionResultError visualActionResultError = new ATVisualActionResultError(visualParamObjectError);

                return visualActionResultError;
            }
            catch (Exception ex)
            {
                CFG.LogConfig.Generic.LOG_ERROR("ActionPasswordComplexityLockUser.Execute", ex);

                string errorMessage = ex.Message;

                var visualParamObjectError = new ATVisualParamObjectError(errorMessage);
                ATVisualActionResultError visualActionResultError = new ATVisualActionResultError(visualParamObjectError);

                return visualActionResultError;
            }
        }

        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            return BuildVisualActionInfo(a_objectType,
                new string[] { "AtlasServer.PasswordComplexity" });
        }

        public override string ActionID => "PasswordComplexity.ActionIdLockUserList";

        public override string DisplayName => "";
    }
}
