/*
 * Offers the reset action for one user. GetParameter builds a CFGUserReset that holds the user to
 * show, GetActionInfo describes the menu entry, and Execute hands the edited parameter to the
 * inherited ExecuteAction. GetParameter reads the user by the object ID and the config group by
 * the container ID, then lets the inherited SetParameterInfos fill in the group's details. Execute
 * turns any exception into an error result instead of throwing.
 */
using System.Collections.Generic;
using System.Linq;

using CALBEREL.Atlas.ClientConfig;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Config.Base;
using static CALBEREL.Atlas.Config.LogConfig;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;

namespace CALBEREL.Atlas.Visualization.Config.User
{           
    //************************************************************************
    #region ActionUserReset
    [ATVisualActionType(ActionType = ATVisualActionTypes.UserReset,
        ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.None)]
    [ATVisualActionLogging(LoggingEnabled = false)]
    internal class ActionUserReset :
        ActionUserResetBase
    {
        #region ctors
        public ActionUserReset()
        {
        }
        #endregion // ctors

        #region ATVisualAction impl
        public override string ActionID { get { return "User.ActionReset"; } }
        public override string DisplayName { get { return ResX.Ids_MenuActionUserReset; } }
        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            try
            {
                // A parameter of another type, or null, runs nothing and is still reported as Ok.
                var cfgUserReset = a_param as CFGUserReset;
                if (cfgUserReset != null)
                {
                    ExecuteAction(ActionID, cfgUserReset);                    
                }
                return new ATVisualActionResultOk();
            }
            catch (CALBEREL.Atlas.Security.ATSecurityException secEx)
            {
                // Security errors take their text from GetExceptionMessage and are not logged,
                // while other errors are logged before the result is built.
                return new ATVisualActionResultError(new ATVisualParamObjectError(ResX.Ids_ErrBranchDeleteException + secEx.GetExceptionMessage()));
            }
            catch (System.Exception ex)
            {
                Generic.LOG_ERROR("ActionUserReset.Execute", ex);
                return new ATVisualActionResultError(new ATVisualParamObjectError(ResX.Ids_ErrBranchDeleteException + ex.Message));
            }
        }
        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            var actionInfo = new ATVisualActionInfo(ActionID, DisplayName);
            {
                actionInfo.AddProperty("DisplayStyle", ATVisualServices.EnDisplayStyle.Normal);
                actionInfo.AddProperty("Group", "GroupUserAdvanced");
            }
            return actionInfo;
        }
        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            // If the user manager is null, or the user does not exist or cannot be read, the
            // parameter keeps an empty Users list and UsersExist stays false.
            var cfgUserReset = new CFGUserReset();
            {
                var cManageUsers = CALBEREL.Atlas.Config.Base.User.UserManager;
                if (cManageUsers != null)
                {
                    var guidUser = new ATGuid(a_objectID);
                    if (cManageUsers.UserExists(guidUser, ATUserIncludeFlag.All, false, ATUserIncludeFlag.None))
                    {
                        var user = cManageUsers.UserGet(guidUser, ATUserIncludeFlag.All, false, ATUserIncludeFlag.None);
                        if (user != null)
                        {
                            // The parent and object GUIDs are stored as strings, and the display
                            // name comes from UserGetName for the requested GUID.
                            cfgUserReset.Users.Add(new CFGBaseDirectoryObject(user.ParentObjectGuid.ToString(), user.ObjectGuid.ToString()) { Name = CALBEREL.Atlas.Config.Base.User.UserManager.UserGetName(guidUser, true, false) });
                            cfgUserReset.UsersExist = true;
                        }
                    }
                }
            }

            // a_containerID is taken as the GUID of the config group to query, whether or not a
            // user was found.
            SetParameterInfos(cfgUserReset, CALBEREL.Atlas.Config.Base.User.UserManager.ConfigGroupQuery(new ATGuid(a_containerID), false, true, false));
            
            return cfgUserReset;
        }
        #endregion // ATVisualAction impl
    }
    #endregion // ActionUserReset
    //************************************************************************
}
