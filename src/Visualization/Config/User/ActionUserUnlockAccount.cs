using System;

using CALBEREL.Atlas;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Stats;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using CfgBase = CALBEREL.Atlas.Config.Base;

namespace CALBEREL.Atlas.Visualization.Config.User
{
    /// <summary>
    /// Config menu item
    /// </summary>
    [ATVisualActionType(ActionType = ATVisualActionTypes.catAction, ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.Basic)]
    internal class ActionUserUnlockAccount : ActionBase
    {
        #region Constructor

        /// <summary>
        /// Default contructor
        /// </summary>
        public ActionUserUnlockAccount()
        {
        }

        #endregion

        #region Public methods

        public override string ActionID
        {
            get
            {
                return "User.ActionUnlockAccount";
            }
        }

        public override string DisplayName
        {
            get
            {
                return ResX.Ids_MenuActionUserUnlockAccount;
            }
        }

        /// <summary>
        /// Returns the parameter object 
        /// </summary>
        /// <param name="a_objectID">Guid ob the item for which to get the parameter.</param>
        /// <returns>Initial parameter object.</returns>
        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            return null;
        }

        /// <summary>
        /// Execute method for the actionObject 
        /// </summary>
        /// <param name="a_containerID">Guid of the calling container item.</param>
        /// <param name="a_objectID">Guid of the calling item.</param>
        /// <param name="a_param">Initial parameter object.</param>
        /// <returns>Result object.</returns>
        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            try
            {
                // Any exception from parsing the ID or from either unlock call is turned into an
                // error result by the catch blocks below.
                ATGuid l_userGuid = ATGuid.Parse(a_objectID);

                // The interlock is reset first. The person manager is optional, so when it is
                // absent only the interlock reset happens.
                CfgBase.User.UserManager.UserResetInterlock(l_userGuid);

                //unlock account
                IPersonManager PersonManager = null;
                if((PersonManager = CfgBase.Stats.PersonManager) != null)
                {
                    PersonManager.UnlockAccount(l_userGuid);
                }

                // Returned inside the try, so Ok is reached only if every step above succeeded.
                return new ATVisualActionResultOk();
            }
            catch (ATSecurityException ex)
            {
                // The resource text and the exception message are joined with no separator added.
                string l_ErrorText = ResX.Ids_ErrUserUnlockException + ex.GetExceptionMessage();
                ATVisualParamObjectError l_ErrorObject = new ATVisualParamObjectError(l_ErrorText);
                return new ATVisualActionResultError(l_ErrorObject);
            }
            catch (System.Exception ex)
            {
                string l_ErrorText = ResX.Ids_ErrUserUnlockException + ex.Message;
                ATVisualParamObjectError l_ErrorObject = new ATVisualParamObjectError(l_ErrorText);
                return new ATVisualActionResultError(l_ErrorObject);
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
            ATVisualActionInfo l_actionInfo = BuildVisualActionInfo(a_objectType, "User.ObjectType");

            // Shown only when a_objectInfo is a boxed bool equal to true; null, any other type, or
            // false hides it. The type check runs before the cast, so the cast cannot fail.
            if ((a_objectInfo == null) || (!a_objectInfo.GetType().Equals(typeof(bool))) || (!((bool)a_objectInfo)))
            {
                l_actionInfo.AddProperty("Hidden", true);
            }
            else
            {
                l_actionInfo.AddProperty("DisplayStyle", ATVisualServices.EnDisplayStyle.Expand);
                // Same group name as ActionUserAdvancedGroup, so the entry appears under that
                // group.
                l_actionInfo.AddProperty("Group", "GroupUserAdvanced");
            }

            return l_actionInfo;
        }

        #endregion
    }
}
