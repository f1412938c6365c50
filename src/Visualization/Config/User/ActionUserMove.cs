/*
 * Offers the move action for a single user in the header menu and builds its parameter: a
 * CFGUserMove holding the selected user, with the user's parent guid, own guid and display name,
 * plus parameter info naming DestinationId for the target. The class overrides no Execute, so
 * running the action uses ActionUserMoveBase. The entry is hidden for callers that do not have
 * several config groups as administrator.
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
                        ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.Basic)]
    class ActionUserMove : ActionUserMoveBase
    {
        #region Constructor

        /// <summary>
        /// Default contructor
        /// </summary>
        public ActionUserMove()
            : base()
        {
        }

        #endregion

        #region Public methods

        public override string ActionID
        {
            get
            {
                return "User.ActionIdMove";
            }
        }

        public override string DisplayName
        {
            get
            {
                return ResX.Ids_MenuActionUserMove;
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
            // BuildVisualActionInfo from the base class supplies the common info for the user
            // object type.
            ATVisualActionInfo l_actionInfo = BuildVisualActionInfo(a_objectType, "User.ObjectType");

            // Places the entry in the header menu.
            l_actionInfo.AddProperty("HeaderMenuAction", true);

            // The caller's own guid decides visibility, not the user being moved.
            if ( !CfgBase.Administrator.AdministratorManager.AdminHasSeveralConfigGroups( ATAuthenticationServices.ClientIdentity.UserGuid ) )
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
            // Always returned, even when the user cannot be resolved; Users is then empty.
            CFGUserMove l_param = new CFGUserMove();

            //Get user for guid
            IATUserManager l_UserManager = null;

            // The manager is fetched once by the assignment in the condition; without it the list
            // stays empty.
            if ((l_UserManager = CfgBase.User.UserManager) != null)
            {
                // Only one id is expected here; a list with commas is handled by the multiple-move
                // action.
                ATGuid l_Guid = new ATGuid(a_objectID);
                ATUserSerial l_UserSerial = null;

                if (l_UserManager.UserExists(l_Guid, ATUserIncludeFlag.Basic, false, ATUserIncludeFlag.EmptyInclude))
                {
                    if ((l_UserSerial = l_UserManager.UserGet(l_Guid, ATUserIncludeFlag.Basic, false, ATUserIncludeFlag.EmptyInclude)) != null)
                    {
                        // The parent guid comes first, then the user's own guid, both as strings.
                        l_param.Users.Add(new CFGBaseDirectoryObject(l_UserSerial.ParentObjectGuid.ToString(), l_UserSerial.ObjectGuid.ToString()));

                        // Index 0 is the entry just added, since the parameter started empty.
                        l_param.Users[0].Name = CfgBase.User.UserManager.UserGetName(l_Guid, true, false);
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
