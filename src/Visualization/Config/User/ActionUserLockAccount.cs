/*
 * Locks a user account in two places. The user manager sets an interlock with the manual-lock
 * message, and then the statistics person manager, if present, is told to lock the account too.
 * GetActionInfo shows the action only when the object info is a boxed boolean false. In every
 * other case the action is hidden.
 */
using System;

using CALBEREL.Atlas;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Stats;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Visualization;

namespace CALBEREL.Atlas.Visualization.Config.User
{
    [ATVisualActionType(ActionType = ATVisualActionTypes.Interlock, ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.Admin)]
    internal class ActionUserLockAccount : ActionBase
    {
        public ActionUserLockAccount() : base()
        {
        }

        public override string ActionID
        {
            get { return "User.ActionLockAccount"; }
        }

        public override string DisplayName
        {
            get { return CALBEREL.Atlas.Config.Base.ResX.Ids_MenuActionUserLockAccount; }
        }

        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            // No input form; Execute ignores a_param entirely.
            return null;
        }

        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            try
            {
                ATGuid guid = ATGuid.Parse(a_objectID);
                // Runs before the statistics step, so if the interlock throws, the statistics lock
                // is skipped and an error result is returned.
                CALBEREL.Atlas.Config.Base.User.UserManager.UserSetInterlock(guid, CALBEREL.Atlas.Config.Base.ResX.Ids_MsgUserLockedManual);

                IPersonManager smanager = null;
                if ((smanager = CALBEREL.Atlas.Config.Base.Stats.PersonManager) != null)
                {
                    smanager.LockAccount(guid);
                }

                return new ATVisualActionResultOk();
            }
            catch (ATSecurityException ae)
            {
                // Security exceptions are reported through GetExceptionMessage; all others use
                // Message, with the same lock-error prefix.
                string msg = CALBEREL.Atlas.Config.Base.ResX.Ids_ErrUserLockException + ae.GetExceptionMessage();
                ATVisualParamObjectError error = new ATVisualParamObjectError(msg);
                return new ATVisualActionResultError(error);
            }
            catch (Exception e)
            {
                string msg = CALBEREL.Atlas.Config.Base.ResX.Ids_ErrUserLockException + e.Message;
                ATVisualParamObjectError error = new ATVisualParamObjectError(msg);
                return new ATVisualActionResultError(error);
            }
        }

        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            ATVisualActionInfo info = BuildVisualActionInfo(a_objectType, "User.ObjectType");

            // Examples: null is hidden; the string "false" is hidden because its type is not
            // Boolean; boxed true is hidden; boxed false is shown in the advanced user group.
            if (a_objectInfo == null || !a_objectInfo.GetType().Equals(typeof(System.Boolean)) || (bool)a_objectInfo)
            {
                info.AddProperty("Hidden", true);
            }
            else
            {
                info.AddProperty("DisplayStyle", ATVisualServices.EnDisplayStyle.ListAndTree);
                info.AddProperty("Group", "GroupUserAdvanced");
            }

            return info;
        }
    }
}
