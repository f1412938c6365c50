/*
 * Creates a user under a branch or configuration group. The input is validated first: the line
 * number, a virtual line when one is required, and the Outlook/Windows-login rule. The user is
 * then created through the user manager. Creation stops there for the web-meeting and federation
 * default groups. Otherwise the code saves the photo, sets up the virtual lines, and registers the
 * user with message store, presence, statistics and UM, and finally sets the UMS data and SIP
 * credentials. A virtual-line error or any exception outside the three specific catches deletes
 * the new user again through ActionUserDelete.
 */
using System;

using CALBEREL.Atlas;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.UMS;
using CALBEREL.Atlas.MessageStore;
using CALBEREL.Atlas.UserPresence;
using CALBEREL.Atlas.Stats;
using CALBEREL.Atlas.Journal;
using CALBEREL.Atlas.ContactList;

namespace CALBEREL.Atlas.Visualization.Config.User
{
    /// <summary>
    /// A container action: it runs on the branch or group that will hold the new user.
    /// </summary>
    [ATVisualActionType(ActionType = ATVisualActionTypes.New, ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.Admin, IsContainerAction = true)]
    internal class ActionUserNew : ActionBase
    {
        public ActionUserNew()
            : base()
        {
        }

        public override string ActionID
        {
            get { return "User.ActionNew"; }
        }

        public override string DisplayName
        {
            get { return ResX.Ids_MenuActionUserNew; }
        }

        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            ATGuid userGuid = ATGuid.EmptyGuid();
            // Set when the input came as a generic parameter; the photo is then saved only if that
            // parameter contains "Photo".
            bool newUserUpdatedOnlyWithExtension = false;

            CFGUser param = a_param as CFGUser;
            if (param == null)
            {
                ATVisualParamGeneric parmG = a_param as ATVisualParamGeneric;
                if (parmG == null)
                {
                    return new ATVisualActionResultError(new ATVisualParamObjectError(ResX.Ids_ErrActionWrongObjectType));
                }
                else
                {
                    newUserUpdatedOnlyWithExtension = true;

                    try
                    {
                        // Conversion errors from the factory become error results carrying their
                        // message.
                        param = FactoryUser.GetCFGUserParm(parmG, ActionID);
                    }
                    catch (Exception e)
                    {
                        return new ATVisualActionResultError(new ATVisualParamObjectError(e.Message));
                    }
                }
            }

            if (!param.TelephonyNotAvailable)
            {
                // Source 1 with a number: the number goes through ActionResolveLineAddress. OK
                // replaces it with the resolved address, Error returns that message with code 1,
                // and any other result keeps the number as entered.
                if (param.PrimaryLineSource == 1 && param.TelephoneNumber.Length > 0)
                {
                    CALBEREL.Atlas.Visualization.Config.Telephony.CFGResolveLineAddressParm resolveParam = new Atlas.Visualization.Config.Telephony.CFGResolveLineAddressParm(param.TelephoneNumber, ATGuid.EmptyGuid());
                    IATVisualActionResult resultResolveAliasAddress = new CALBEREL.Atlas.Visualization.Config.Telephony.ActionResolveLineAddress().Execute(a_containerID, a_objectID, resolveParam);
                    if (resultResolveAliasAddress.Result == ATVisualServices.EnActionResult.OK)
                    {
                        param.TelephoneNumber = ((CALBEREL.Atlas.Visualization.Config.Telephony.CFGResolveLineAddressParm)resultResolveAliasAddress.Param).ResolvedLineAddress;
                    }
                    else if (resultResolveAliasAddress.Result == ATVisualServices.EnActionResult.Error)
                    {
                        return new ATVisualActionResultError(new ATVisualParamObjectError(((ATVisualParamObjectError)resultResolveAliasAddress.Param).Message, 1));
                    }
                }
                // Source 2 needs a primary virtual line that has a number.
                if (param.PrimaryLineSource == 2 && param.VirtualLines.GetPrimaryVirtualLine().LineInfo.Length == 0)
                {
                    return new ATVisualActionResultError(new ATVisualParamObjectError(ResX.Ids_OtherVLineWithoutNumber, 1));
                }
            }

            // Outlook mailbox access is refused unless Windows login is allowed.
            if (param.CfgMailBoxAccessType == CFGUser.emAccessType.Outlook && !param.AllowWindowsLogin)
            {
                return new ATVisualActionResultError(new ATVisualParamObjectError(ResX.Ids_MapiWithoutWinLogin));
            }

            try
            {
                IATUserManager userManager = CALBEREL.Atlas.Config.Base.User.UserManager;
                ATUserSerial userSerialObject = FactoryUser.CreateSerialObject_User(ActionID, a_containerID, a_objectID, userManager, param);

                // The parent comes from the built serial object, not straight from a_containerID.
                userGuid = userManager.UserCreate(userSerialObject.ParentObjectGuid, userSerialObject);

                // bei Webmeetings Action abbrechen
                if (userSerialObject.ParentObjectGuid == ATServices.WebMeetingDefaultGroupGuid)
                {
                    return new ATVisualActionResultOk(new ATVisualParamGuid(userGuid));
                }

                // Federation users also end here, before photo, lines and module registration.
                if (userSerialObject.ParentObjectGuid == ATServices.FederationExtDefaultGroupGuid)
                {
                    return new ATVisualActionResultOk(new ATVisualParamGuid(userGuid));
                }

                // Reloaded with basic data; this reloaded object is what the message store,
                // presence, statistics and UM receive.
                userSerialObject = userManager.UserGet(userGuid, ATUserIncludeFlag.Basic, false, ATUserIncludeFlag.None);

                // The cast cannot be null here: the flag is true only when a_param was an
                // ATVisualParamGeneric, and the check short-circuits otherwise.
                if (!newUserUpdatedOnlyWithExtension || (a_param as ATVisualParamGeneric).ContainsParam("Photo"))
                {
                    CALBEREL.Atlas.User.IATUserPhotoManager userPhotoManager = null;
                    if ((userPhotoManager = CALBEREL.Atlas.Config.Base.User.UserPhotoManager) != null)
                    {
                        userPhotoManager.PhotoSave(userGuid, ATPhotoHelper.ConvertFromDataUrl(param.Photo));
                    }
                }

                if (!param.TelephonyNotAvailable)
                {
                    // Source 0 means no lines; the check below also requires a source above 0, so
                    // no lines are sent.
                    if (param.PrimaryLineSource == 0)
                    {
                        param.VirtualLines.Clear();
                    }

                    // Source 1 with an empty primary line uses the user's telephone number for it.
                    if (param.PrimaryLineSource == 1 && param.VirtualLines.GetPrimaryVirtualLine().LineInfo.Length == 0)
                    {
                        param.VirtualLines.GetPrimaryVirtualLine().LineInfo = param.TelephoneNumber;
                    }

                    IATVisualActionManager virtualLineActionmanager = ATLoaderServices.GetObject("ConfigModule", "ActionManager.TelConfig.ActionManagerVirtualLine") as IATVisualActionManager;

                    if (virtualLineActionmanager != null && param.PrimaryLineSource > 0)
                    {
                        // A primary line without an id gets a fresh guid before it is sent.
                        if (param.VirtualLines.GetPrimaryVirtualLine().Guid == ATGuid.EmptyGuid())
                        {
                            param.VirtualLines.GetPrimaryVirtualLine().Guid = ATGuid.NewGuid();
                        }

                        foreach (Telephony.CFGVirtualLineParm virtualLineSerial in param.VirtualLines.VirtualLines.Values)
                        {
                            // Every line is assigned to the newly created user.
                            virtualLineSerial.LineOwnerGuid = userGuid;
                        }
                        CALBEREL.Atlas.Visualization.Config.Telephony.CFGVirtualLineCollectionParam linesParam = param.VirtualLines;
                        // Example: source 1 sets SyncUserNumber true and DynamicPrimaryLine false;
                        // source 3 does the reverse; source 2 leaves both false.
                        linesParam.SyncUserNumber = param.PrimaryLineSource == 1;
                        linesParam.DynamicPrimaryLine = param.PrimaryLineSource == 3;
                        IATVisualActionResult result = virtualLineActionmanager.ExecuteAction(a_containerID, userGuid.ToString(), "Type.VirtualLine", "VirtualLine.ActionVirtualLineModify", linesParam);
                        // Only an Error result rolls back; the line manager's result is then
                        // returned unchanged.
                        if (result.Result == ATVisualServices.EnActionResult.Error)
                        {
                            CleanUpUser(userGuid);
                            return result;
                        }
                    }
                }

                IMessageStoreServices messageStoreServices = null;
                // Message store registration depends on the internal mail server setting; that
                // property yields false if reading it fails.
                if ((messageStoreServices = CALBEREL.Atlas.Config.Base.MessageStore.MessageStoreServices) != null && IsInternalMessageStoreActive)
                {
                    messageStoreServices.AddMessageStoreUser(userSerialObject);
                }

                IAUPConfigManager presenceConfigManager = null;
                if ((presenceConfigManager = CALBEREL.Atlas.Config.Base.Presence.AUPConfigManager) != null)
                {
                    presenceConfigManager.UserNew(userGuid, userSerialObject);
                }

                IPersonManager personManager = null;
                if ((personManager = CALBEREL.Atlas.Config.Base.Stats.PersonManager) != null)
                {
                    personManager.Add(userGuid, userSerialObject);
                }

                IUMSUserManager umsUserManager = null;
                if ((umsUserManager = CALBEREL.Atlas.Config.Base.UM.UMSUserManager) != null)
                {
                    umsUserManager.UserNew(userGuid, userSerialObject);

                    // The PIN is sent only when flagged as changed, and only if the UM manager
                    // exists.
                    if (param.VoicemailPinChanged)
                    {
                        umsUserManager.ChangeVoiceMailPIN(userGuid, param.VoicemailPin);
                    }
                }

                FactoryUser.CreateSerialObject_UserUMS(userGuid.ToString(), a_objectID, param);
                FactoryUser.SetSipSoftphoneCredentials(userGuid, param.SIPUsername, param.SIPPassword);

                return new ATVisualActionResultOk(new ATVisualParamGuid(userGuid));
            }
            catch (ATDirectoryNotUniqueException)
            {
                // Duplicate users are reported by first and last name; no rollback is done in this
                // catch.
                return new ATVisualActionResultError(new ATVisualParamObjectError(ResX.Ids_ErrNotUniqueObjectUser(param.FirstName + " " + param.LastName)));
            }
            catch (ATSecurityException se)
            {
                return new ATVisualActionResultError(new ATVisualParamObjectError(ResX.Ids_ErrUserCreateException(se.GetExceptionMessage())));
            }
            catch (ATUserExceptionPasswordComplexity pe)
            {
                return new ATVisualActionResultError(new ATVisualParamObjectError(ResX.Ids_ErrUserCreateException(pe.Message)));
            }
            catch (Exception e)
            {
                // userGuid is still empty if creation itself failed, and then CleanUpUser deletes
                // nothing.
                CleanUpUser(userGuid);

                return new ATVisualActionResultError(new ATVisualParamObjectError(ResX.Ids_ErrUserCreateException(e.Message)));
            }
        }

        /// <summary>
        /// Rolls back by running the delete action with a null param, so UserDelete gets false. Its
        /// error result is discarded and any exception is swallowed, so rollback never hides the
        /// original error.
        /// </summary>
        private void CleanUpUser(ATGuid a_userGuid)
        {
            try
            {
                if (!a_userGuid.IsEmptyGuid)
                {
                    new ActionUserDelete().Execute(ATGuid.EmptyGuid().ToString(), a_userGuid.ToString(), null);
                }
            }
            catch { }
        }

        /// <summary>
        /// False when the settings manager is missing or reading the setting throws.
        /// </summary>
        private bool IsInternalMessageStoreActive
        {
            get
            {
                try
                {
                    IMessageStoreSettingsManager messageStoreSettingsManager = null;
                    if ((messageStoreSettingsManager = CALBEREL.Atlas.Config.Base.MessageStore.MessageStoreSettingsManager) != null)
                    {
                        return messageStoreSettingsManager.MessageStoreSettings.CheckInternalMailserver;
                    }
                }
                catch
                {
                }
                return false;
            }
        }

        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            // Offered on branch and configuration-group objects.
            ATVisualActionInfo info = BuildVisualActionInfo(a_objectType, "Branch.ObjectType", "ConfigGroup.ObjectType");
            info.AddProperty("DisplayStyle", ATVisualServices.EnDisplayStyle.ListAndTree);
            return info;
        }

        public override ATVisualParamGeneric GetGenericParameter(string a_containerID, string a_objectID)
        {
            // Builds the generic form from the object returned by GetParameter, so both forms
            // start from the same values.
            return FactoryUser.CreateGenericParm(a_objectID, (CFGUser)GetParameter(a_containerID, a_objectID));
        }

        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            return FactoryUser.CreateParamObject_UserNew(ActionID, a_containerID, a_objectID, null);
        }
    }
}
