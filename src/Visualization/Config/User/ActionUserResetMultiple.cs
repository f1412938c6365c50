/*
 * Container action that resets several users at once. GetParameter turns a comma-separated list of
 * user IDs into a CFGUserReset with one entry per existing user, plus parameter infos from the
 * config group of the last user found. Execute hands the filled parameter to ExecuteAction of the
 * base class under this action's ID.
 */
using System;

using CALBEREL.Atlas;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using Base = CALBEREL.Atlas.Config.Base;

namespace CALBEREL.Atlas.Visualization.Config.User
{
    [ATVisualActionLoggingAttribute(LoggingEnabled = false)]
    [ATVisualActionTypeAttribute(ActionType = ATVisualActionTypes.TypeContainerAction, ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.ReadLevel, IsContainerAction = true)]
    internal class ActionUserResetMultiple : ActionUserResetBase
    {
        internal ActionUserResetMultiple() : base()
        {
        }

        #region IATVisualAction Member
        public override string ActionID
        {
            get { return "User.ActionIdResetMultiple"; }
        }

        public override string DisplayName
        {
            get { return Base.ResX.Ids_MenuActionUserResetMultiple; }
        }

        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            try
            {
                CFGUserReset parm = a_param as CFGUserReset;
                // A parameter of another type is ignored and still answered with an OK result.
                if (parm != null)
                {
                    base.ExecuteAction(this.ActionID, parm);
                }

                return new ATVisualActionResultOk();
            }
            catch (ATSecurityException secEx)
            {
                return new ATVisualActionResultError(new ATVisualParamObjectError(secEx.GetExceptionMessage()));
            }
            catch (Exception ex)
            {
                return new ATVisualActionResultError(new ATVisualParamObjectError(ex.Message));
            }
        }

        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, Object a_objectInfo)
        {
            ATVisualActionInfo actionInfo = new ATVisualActionInfo(ActionID, DisplayName);

            actionInfo.AddProperty("DisplayStyle", ATVisualServices.EnDisplayStyle.AlwaysShow);
            actionInfo.AddProperty("Action.Global.Resource", true);

            return actionInfo;
        }

        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            CFGUserReset parameter = new CFGUserReset();
            
            // Only a list containing a comma is handled; a single ID returns an empty parameter
            // with UsersExist unset and no parameter infos.
            if (a_objectID.IndexOf(",") != -1)
            {
                ATGuid objectConfigGroupGuid = ATGuid.Empty;

                IATUserManager userManager = Base.User.UserManager;
                if (userManager != null)
                {
                    // multi select - add more than one user  
                    foreach (string objectId in a_objectID.Split(','))
                    {
                        ATUserSerial user = null;
                        ATGuid guidUser = new ATGuid(objectId);

                        // IDs whose user does not exist, or whose fetch returns null, are skipped
                        // without error.
                        if (userManager.UserExists(guidUser, ATUserIncludeFlag.AccessInfo, false, ATUserIncludeFlag.None))
                        {
                            if ((user = userManager.UserGet(guidUser, ATUserIncludeFlag.AccessInfo, false, ATUserIncludeFlag.None)) != null)
                            {
                                // Overwritten for every found user, so the config group used below
                                // is the parent of the last one in the list: with users "a,b"
                                // under groups G1 and G2, G2 is queried.
                                objectConfigGroupGuid = user.ParentObjectGuid;

                                // Each entry keeps the parent and user GUIDs as strings, plus the
                                // user's display name.
                                parameter.Users.Add(new CFGBaseDirectoryObject(user.ParentObjectGuid.ToString(), user.ObjectGuid.ToString()) {  Name = Base.User.UserManager.UserGetName(user.ObjectGuid, true, false) });
                                parameter.UsersExist = true; // only to inform that object parameter is not empty
                            }
                        }
                    }
                }

                // When no listed user was found, the base gets null instead of a config group
                // query result.
                base.SetParameterInfos(parameter, objectConfigGroupGuid.Equals(ATGuid.Empty) ? null : Base.User.UserManager.ConfigGroupQuery(objectConfigGroupGuid, true, true, false));
            }

            return parameter;
        }
        #endregion IATVisualAction Member
    }
}
