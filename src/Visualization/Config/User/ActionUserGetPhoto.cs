/*
 * Reads a user's stored photo and returns it as a PNG data URL inside an ATVisualParamString, with
 * the user taken from the object id rather than a parameter object. The bytes go through
 * ATPhotoHelper.FormatPhoto and then ConvertToDataUrl. If any step finds nothing (the id is not a
 * valid guid, no user manager, unknown user, no photo manager, or formatting returns null), the
 * result is still Ok with an empty string, so callers must read an empty value as no photo.
 * Exceptions become error results.
 */
using System;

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
    class ActionUserGetPhoto : ATVisualAction
    {
        #region Constructor

        /// <summary>
        /// Default contructor
        /// </summary>
        internal ActionUserGetPhoto()
            : base()
        {
        }

        #endregion

        #region Public methods

        public override string ActionID
        {
            get
            {
                return "User.ActionIdGetPhoto";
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
            // Empty string by default, so that every early exit still yields a valid string
            // result.
            ATVisualParamString l_visualParamString = new ATVisualParamString(string.Empty);

            try
            {
                // Checked before constructing the guid, so a malformed id returns an empty string
                // instead of an error.
                if (ATGuid.IsValidGuid(a_objectID))
                {
                    ATGuid l_userId = new ATGuid(a_objectID);

                    IATUserManager l_userManager = null;
                    // The assignment inside the condition fetches the manager once; the check on
                    // existence runs only when a manager is present.
                    if ((l_userManager = CfgBase.User.UserManager) != null && l_userManager.UserExists(l_userId, ATUserIncludeFlag.Basic, false, ATUserIncludeFlag.EmptyInclude))
                    {
                        IATUserPhotoManager l_userPhotoManager = null;
                        // Without a photo manager the result stays empty.
                        if ((l_userPhotoManager = CfgBase.User.UserPhotoManager) != null)
                        {
                            byte[] l_photoBytes = l_userPhotoManager.PhotoGet(l_userId);
                            // FormatPhoto gets the raw bytes with 250 and the PNG format; a null
                            // result means there is nothing to show.
                            byte[] l_photoFormatted = ATPhotoHelper.FormatPhoto(l_photoBytes, 250, ATPhotoHelper.ImageFormats.Png);
                            if (l_photoFormatted != null)
                            {
                                // The returned data URL string is the whole payload for the GUI.
                                l_visualParamString = new ATVisualParamString(ATPhotoHelper.ConvertToDataUrl(l_photoFormatted, ATPhotoHelper.ImageFormats.Png));
                            }
                        }
                    }
                }
            }
            catch (ATSecurityException ex)
            {
                // Security errors use GetExceptionMessage, other exceptions use Message.
                ATVisualParamObjectError l_errorObject = new ATVisualParamObjectError(ex.GetExceptionMessage());
                return new ATVisualActionResultError(l_errorObject);
            }
            catch (System.Exception ex)
            {
                ATVisualParamObjectError l_errorObject = new ATVisualParamObjectError(ex.Message);
                return new ATVisualActionResultError(l_errorObject);
            }

            // Ok even when no photo was found; only an exception gives an error.
            return new ATVisualActionResultOk(l_visualParamString);
        }

        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            ATVisualActionInfo l_actionInfo = new ATVisualActionInfo(ActionID, DisplayName);
            // Hidden keeps this lookup out of menus.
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
            return null;
        }

        #endregion
    }
}
