/*
 * Checks whether the user name or password typed into a form differs from what is stored for a
 * user, and writes the answer into the Changed flag of the passed parameter object, which is then
 * returned. Execute resolves the user, lets non-administrators check only their own account,
 * compares the name first and the password only when the name matches. Security failures and any
 * other exception become error results carrying the message. The action is hidden and builds no
 * initial parameter, so the caller must supply a filled CFGUserCredentialsChanged.
 */
using System;
using System.Linq;
using System.Text;

using CALBEREL.Atlas;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Visualization;
using CfgBase = CALBEREL.Atlas.Config.Base;


namespace CALBEREL.Atlas.Visualization.Config.User
{
    /// <summary>
    /// Config menu item
    /// </summary>
    [ATVisualActionLogging(LoggingEnabled = false)]
    [ATVisualActionType(ActionType = ATVisualActionTypes.flgGetParams, ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.Basic)]
    class ActionUserCredentialsChanged : ATVisualAction
    {
        #region Constructor

        /// <summary>
        /// Default contructor
        /// </summary>
        internal ActionUserCredentialsChanged()
            : base()
        {
        }

        #endregion

        #region Public methods

        public override string ActionID
        {
            get
            {
                return "User.ActionIdCredentialsChanged";
            }
        }

        public override string DisplayName
        {
            get
            {
                return string.Empty;
            }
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
            // If a_param is not a CFGUserCredentialsChanged, the as-cast gives null and the first
            // member access below throws; the general catch turns that into an error result.
            CFGUserCredentialsChanged l_retVal = a_param as CFGUserCredentialsChanged;

            try
            {
                // Reset first, so every path that finds no difference, including an unknown user,
                // returns false.
                l_retVal.Changed = false;
                IATUserManager l_UserManager = CfgBase.User.UserManager;
                ATGuid l_userGuid = ATGuid.EmptyGuid();

                // The literal key selects the system-access account; any other value must be a
                // guid string, or the ATGuid constructor below is what fails.
                if (l_retVal.UserId.Equals("TSPSystemAccess"))
                {
                    l_userGuid = ATServices.UserXSTSPSystemAccessGuid;
                }
                else
                {
                    l_userGuid = new ATGuid(l_retVal.UserId);
                }

                // a client that is no administrator may ask only for his own user
                if (!l_userGuid.Equals(ATAuthenticationServices.ClientIdentity.UserGuid) && !CfgBase.Administrator.IsAdmin(ATAuthenticationServices.ClientIdentity.UserGuid, ATAuthenticationServices.ClientIdentity.Fullname, true))
                {
                    // Reached only when the requested user is not the caller and the caller is no
                    // administrator; the ATSecurityException catch below reports it.
                    throw new ATSecurityException(CfgBase.ResX.Ids_Log_ResourceAuthorizationLevel_Inappropriate_Details(ATAuthenticationServices.ClientIdentity.Fullname, ATAuthenticationServices.ClientIdentity.UserGuid));
                }

                // For a user that does not exist, nothing is compared, so Changed stays false and
                // the result is still Ok.
                if (l_UserManager.UserExists(l_userGuid, ATUserIncludeFlag.Basic, false, ATUserIncludeFlag.EmptyInclude))
                {
                    ATUserSerial l_userSerial = l_UserManager.UserGet(l_userGuid, ATUserIncludeFlag.Basic, false, ATUserIncludeFlag.EmptyInclude);

                    // check username changed
                    if (!l_retVal.Username.Equals(l_userSerial.AccountName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Name comparison ignores case under the invariant culture, so "admin"
                        // against a stored "Admin" counts as unchanged; once the name differs, the
                        // password is not looked at.
                        l_retVal.Changed = true;
                    }
                    else if (!l_retVal.Password.Equals("***************")) // check if password changed
                    {
                        // The fixed masked value means the form left the password untouched.
                        // Otherwise the typed password is encoded as UTF-16 (Encoding.Unicode),
                        // hashed with MD5 and compared byte by byte with stored hash 0; any
                        // difference, including length, sets Changed.
                        if (!l_UserManager.UserGetPasswordHash(l_userSerial.ObjectGuid, 0).SequenceEqual(System.Security.Cryptography.MD5.Create().ComputeHash(Encoding.Unicode.GetBytes(l_retVal.Password))))
                        {
                            l_retVal.Changed = true;
                        }
                    }
                }
            }
            catch (ATSecurityException ex)
            {
                // Security errors use GetExceptionMessage, while other exceptions below use
                // Message.
                ATVisualParamObjectError l_errorObject = new ATVisualParamObjectError(ex.GetExceptionMessage());
                return new ATVisualActionResultError(l_errorObject);
            }
            catch (System.Exception ex)
            {
                ATVisualParamObjectError l_errorObject = new ATVisualParamObjectError(ex.Message);
                return new ATVisualActionResultError(l_errorObject);
            }

            // Returns the same object that came in, now carrying the Changed result.
            return new ATVisualActionResultOk(l_retVal);
        }

        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            ATVisualActionInfo l_actionInfo = new ATVisualActionInfo(ActionID, DisplayName);
            // Hidden keeps this lookup out of menus; it is only called directly.
            l_actionInfo.AddProperty("Hidden", true);
            return l_actionInfo;
        }

        /// <summary>
        /// Returns the parameter object 
        /// </summary>
        /// <param name="a_objectID">Guid ob the item for which to get the parameter.</param>
        /// <returns>Initial parameter object.</returns>
        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            // No initial parameter; Execute relies on the caller's object.
            return null;
        }

        #endregion
    }
}
