/*
 * Checks a voicemail PIN that was entered twice. GetParameter takes the form object from
 * FactoryUser, and Execute returns Ok or an error without writing anything itself. Both entries
 * are trimmed and must match; an empty PIN passes without a policy check, while a non-empty one
 * goes to CheckPINPolicy of the UMS phone-access manager for the user in the object id. On failure
 * the policy's result text becomes the error message. The action is hidden in menus.
 */
using System;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.UMS;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using CfgBase = CALBEREL.Atlas.Config.Base;


namespace CALBEREL.Atlas.Visualization.Config.User
{
    /// <summary>
    /// Config menu item
    /// </summary>
    [ATVisualActionLogging(LoggingEnabled = false)]
    [ATVisualActionType(ActionType = ATVisualActionTypes.flgChangePhoneAccess,
                        ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.Basic)]
    internal class ActionUserVoicemailPinChange : ActionBase
    {
        #region Constructor

        /// <summary>
        /// Default contructor
        /// </summary>
        public ActionUserVoicemailPinChange()
            : base()
        {
        }

        #endregion

        #region Public methods

        public override string ActionID
        {
            get
            {
                return "User.ActionIdPinChange";
            }
        }

        public override string DisplayName
        {
            get
            {
                return ResX.Ids_MenuActionVoicemailPinChange;
            }
        }

        /// <summary>
        /// Returns the parameter object 
        /// </summary>
        /// <param name="a_objectID">Guid ob the item for which to get the parameter.</param>
        /// <returns>Initial parameter object.</returns>
        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            // The factory builds the form object for this action and object; the last argument is
            // null.
            return FactoryUser.CreateParamObject_VoicemailPinChange(ActionID, a_containerID, a_objectID, null);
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
            // The as-cast gives null for any other parameter type, which the check below reports
            // as a wrong object type.
            CFGVoicemailPinChange l_cFGVoicemailPinChange = a_param as CFGVoicemailPinChange;

            // Checked before the try, so this error has no unlock-style prefix from the catches
            // below.
            if (l_cFGVoicemailPinChange == null)
            {
                ATVisualParamObjectError l_errorObject = new ATVisualParamObjectError(ResX.Ids_ErrActionWrongObjectType);
                return new ATVisualActionResultError(l_errorObject);
            }

            try
            {
                // Trimming makes " 1234 " and "1234" equal; a null Pin or PinConfirm throws here
                // and becomes a prefixed error.
                string pin = l_cFGVoicemailPinChange.Pin.Trim();
                string pinConfirm = l_cFGVoicemailPinChange.PinConfirm.Trim();

                // Ordinal string comparison after trimming; any difference ends with the
                // wrong-confirm error.
                if (pin != pinConfirm)
                {
                    ATVisualParamObjectError l_errorObject = new ATVisualParamObjectError(ResX.Ids_ErrWrongPinConfirm);
                    return new ATVisualActionResultError(l_errorObject);
                }

                // An empty PIN skips the policy check and returns Ok.
                if (!string.Empty.Equals(pin))
                {
                    IUMSPhoneAccessManager l_UMSPhoneAccessManager = CfgBase.UM.UMSPhoneAccessManager;

                    // A missing manager is raised as an exception, so it ends up with the
                    // Ids_ErrPinChangeException prefix.
                    if (l_UMSPhoneAccessManager == null)
                    {
                        throw new Exception(ResX.Ids_ExceptionCantGetModulexObjectFromUMSModule("IUMSPhoneAccessManager"));
                    }

                    string l_ResultText = null;
                    // Parse throws on a malformed id, which the general catch reports.
                    ATGuid l_UserGuid = ATGuid.Parse(a_objectID);
                    // The policy check fills l_ResultText by ref with the reason used in the
                    // error.
                    PINPolicyResult l_Value = l_UMSPhoneAccessManager.CheckPINPolicy(pin, l_UserGuid, ref l_ResultText);

                    // Any result other than Ok is a rejection; which one it is does not matter
                    // here.
                    if (l_Value != PINPolicyResult.Ok)
                    {
                        ATVisualParamObjectError l_ErrorObject = new ATVisualParamObjectError(l_ResultText);
                        return new ATVisualActionResultError(l_ErrorObject);
                    }
                }

                // Reached for a matching empty PIN or one that passed the policy check.
                return new ATVisualActionResultOk();
            }
            catch (ATSecurityException ex)
            {
                // Security errors append GetExceptionMessage to the same prefix the general catch
                // uses.
                string l_ErrorText = ResX.Ids_ErrPinChangeException + ex.GetExceptionMessage();
                ATVisualParamObjectError l_ErrorObject = new ATVisualParamObjectError(l_ErrorText);
                return new ATVisualActionResultError(l_ErrorObject);
            }
            catch (System.Exception ex)
            {
                // Other exceptions append Message to the prefix.
                string l_ErrorText = ResX.Ids_ErrPinChangeException + ex.Message;
                ATVisualParamObjectError l_ErrorObject = new ATVisualParamObjectError(l_ErrorText);
                return new ATVisualActionResultError(l_ErrorObject);
            }

        }



        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            ATVisualActionInfo l_actionInfo = BuildVisualActionInfo(a_objectType, "User.ObjectType");
            // Always hidden; the action is not offered as a menu entry.
            l_actionInfo.AddProperty("Hidden", true);
            return l_actionInfo;
        }

        #endregion
    }
}
