/*
 * Builds the move action for several users chosen in a container: GetActionInfo marks it as a
 * global resource action, and GetParameter turns a comma-separated list of user ids into a
 * CFGUserMove with one entry per existing user. Each entry carries the user's parent guid, own
 * guid and display name, and DestinationId is named as the value still to be supplied. The class
 * overrides no Execute, so running the action uses ActionUserMoveBase. The entry is hidden for
 * callers without several config groups.
 */
using System;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using CfgBase = CALBEREL.Atlas.Config.Base;


namespace CALBEREL.Atlas.Visualization.Config.User
{
    /// <summary>
    /// Config menu item
    /// </summary>
    [ATVisualActionType(ActionType = ATVisualActionTypes.catActionMove,
                        ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.Basic,
                        IsContainerAction = true)]
    class ActionUserMoveMultiple : ActionUserMoveBase
    {
        #region Constructor

        /// <summary>
        /// Default contructor
        /// </summary>
        internal ActionUserMoveMultiple()
            : base()
        {
        }

        #endregion

        #region Public methods

        public override string ActionID
        {
            get
            {
                return "User.ActionIdMoveMultiple";
            }
        }

        public override string DisplayName
        {
            get
            {
                return ResX.Ids_MenuActionUserMoveMultiple;
            }
        }

        /// <summary>
        /// GetActionInfo is called to build the info which is given
        /// to the GUI.
        /// </summary>
        /// <param name="a_objectID">A_objectID.</param>
        /// <param name="a_objectType">A_objectType.</param>
        /// <param name="a_objectInfo">A_objectInfo.</param>
        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            // Built directly from ActionID and DisplayName rather than from the object type, since
            // the action applies to a container.
            ATVisualActionInfo l_actionInfo = new ATVisualActionInfo(ActionID, DisplayName);

            // Marks the entry as a global resource action.
            l_actionInfo.AddProperty("Action.Global.Resource", true);

            // Visibility depends only on the caller's admin groups, not on the selection.
            if (!CfgBase.Administrator.AdministratorManager.AdminHasSeveralConfigGroups(ATAuthenticationServices.ClientIdentity.UserGuid))
            {
                l_actionInfo.AddProperty("Hidden", true);
            }

            return l_actionInfo;
        }

        /// <summary>
        /// Returns the parameter object 
        /// </summary>
        /// <param name="a_objectID">Guid ob the item for which to get the parameter.</param>
        /// <returns>Initial parameter object.</returns>
        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            // Returned in every case; its Users list is filled only by the branch below.
            CFGUserMove l_param = new CFGUserMove();

            //Get user for guid
            if (a_objectID.IndexOf(",") != -1)
            {
                // Users are listed only when the id contains a comma: "g1,g2" gives up to two
                // entries, while a single "g1" gives none.
                IATUserManager l_UserManager = null;

                if ((l_UserManager = CfgBase.User.UserManager) != null)
                {
                    // Each piece of the split is taken as one user guid string.
                    string[] l_arrUsers = a_objectID.Split(new char[] { ',' });

                    foreach (string l_strUser in l_arrUsers)
                    {
                        ATUserSerial l_UserSerial = null;
                        ATGuid l_Guid = new ATGuid(l_strUser);

                        // Ids of users that do not exist are skipped, so the list can be shorter
                        // than the selection.
                        if (l_UserManager.UserExists(l_Guid, ATUserIncludeFlag.Basic, false, ATUserIncludeFlag.EmptyInclude))
                        {
                            if ((l_UserSerial = l_UserManager.UserGet(l_Guid, ATUserIncludeFlag.Basic, false, ATUserIncludeFlag.EmptyInclude)) != null)
                            {
                                CFGBaseDirectoryObject l_User = new CFGBaseDirectoryObject(l_UserSerial.ParentObjectGuid.ToString(), l_UserSerial.ObjectGuid.ToString());

                                // The name is looked up by the guid stored on the user record.
                                l_User.Name = CfgBase.User.UserManager.UserGetName(l_UserSerial.ObjectGuid, true, false);

                                l_param.Users.Add(l_User);
                            }
                        }
                    }
                }
            }

            // Names DestinationId as the value the GUI must supply before the move runs.
            l_param.SetParameterInfo(new ATVisualParameterInfo("DestinationId"));

            return l_param;
        }

        #endregion
    }
}
