/*
 * Saves the edited properties of a user and passes the change on to the subsystems that keep user
 * data. Execute accepts a typed CFGUser or a generic parameter and validates the telephony and
 * mailbox settings first. It then builds a serial user object, copies from the stored user the
 * fields this dialog does not edit, and saves it. Afterwards, each available presence, statistics,
 * UMS and integration manager gets the old and new user. Virtual lines are then adjusted and
 * passed to the virtual-line action manager, followed by UMS data and SIP softphone credentials.
 * Exceptions become localized error results, some carrying the stored modify timestamp.
 */
using CALBEREL.Atlas;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Integration;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Stats;
using CALBEREL.Atlas.Telephony.Config;
using CALBEREL.Atlas.UMS;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.UserPresence;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using CALBEREL.Atlas.Visualization.Config.Telephony;
using System;
using System.Linq;
using Base = CALBEREL.Atlas.Config.Base;
namespace CALBEREL.Atlas.Visualization.Config.User
{
	[ATVisualActionType(ActionType = ATVisualActionTypes.Properties, ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.Default)]
	internal sealed class ActionUserProperties : ActionBaseProperties
	{
		public override string ActionID
		{
			get
			{
				return "User.ActionProperties";
			}
		}

		public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
		{
			ATGuid userGuid = new ATGuid(a_objectID);
			bool usesGenericParam = false;
			CFGUser param = (a_param as CFGUser);
			if (param == null)
			{
				ATVisualParamGeneric genericParam = (a_param as ATVisualParamGeneric);
				if (genericParam == null)
				{
					return new ATVisualActionResultError(new ATVisualParamObjectError(Base.ResX.Ids_ErrActionWrongObjectType));
				}
				usesGenericParam = true;
				try
				{
					// The generic parameter is converted with this action's ID; a conversion error
					// becomes the result message.
					param = FactoryUser.GetCFGUserParm(genericParam, ActionID);
				}
				catch (Exception ex)
				{
					return new ATVisualActionResultError(new ATVisualParamObjectError(ex.Message));
				}
			}
			if (!param.TelephonyNotAvailable)
			{
				// With PrimaryLineSource 1 and a typed number, the number is first resolved
				// through ActionResolveLineAddress. On OK the resolved address replaces it, on
				// ERROR the save is aborted with the resolver's message, and any other result
				// leaves the number unchanged.
				if (param.PrimaryLineSource == 1 && param.TelephoneNumber.Length > 0)
				{
					CFGResolveLineAddressParm resolveParam = new CFGResolveLineAddressParm(param.TelephoneNumber, userGuid);
					IATVisualActionResult resolveResult = new ActionResolveLineAddress().Execute(a_containerID, a_objectID, resolveParam);
					switch (resolveResult.Result)
					{
					case ATVisualServices.EnActionResult.OK:
						param.TelephoneNumber = ((CFGResolveLineAddressParm)resolveResult.Param).ResolvedLineAddress;
						break;
					case ATVisualServices.EnActionResult.ERROR:
						return new ATVisualActionResultError(new ATVisualParamObjectError(((ATVisualParamObjectError)resolveResult.Param).Message, 1));
					}
				}
				// With PrimaryLineSource 2, the primary virtual line must already carry line info;
				// otherwise nothing is written.
				if (param.PrimaryLineSource == 2 && param.VirtualLines.GetPrimaryVirtualLine().LineInfo.Length == 0)
				{
					return new ATVisualActionResultError(new ATVisualParamObjectError(Base.ResX.Ids_OtherVLineWithoutNumber, 1));
				}
			}
			// Integrated MAPI mailbox access is refused unless Windows login is allowed for the
			// user.
			if (param.CfgMailBoxAccessType == CFGUser.emAccessType.eMAPIIntegrated && !param.AllowWindowsLogin)
			{
				return new ATVisualActionResultError(new ATVisualParamObjectError(Base.ResX.Ids_MapiWithoutWinLogin));
			}
			try
			{
				IATUserManager userManager = Base.User.UserManager;
				ATUserSerial userSerialObject = FactoryUser.CreateSerialObject_User(ActionID, a_containerID, a_objectID, userManager, param);
				// The password is reset before the stored user is read, so oldUser already
				// reflects that write.
				if (param.PasswordChanged)
				{
					userManager.UserResetPassword(userGuid, param.Password);
				}
				ATUserSerial oldUser = userManager.UserGet(userGuid, ATUserIncludeFlag.Settings, false, ATUserIncludeFlag.None);
				if (param.PasswordChanged)
				{
					// Copies the timestamp produced by the password reset into the object that is
					// saved next.
					userSerialObject.ModifyTimeStamp = oldUser.ModifyTimeStamp;
				}
				// An empty container ID is replaced by the user's parent, because it is passed to
				// the virtual-line action further down.
				if (new ATGuid(a_containerID).IsEmptyGuid)
				{
					a_containerID = oldUser.ParentObjectGuid.ToString();
				}
				// These fields are not edited here, so they are copied from the stored user and
				// the saved object keeps the stored values.
				userSerialObject.DesktopClientDisplayVersion = oldUser.DesktopClientDisplayVersion;
				userSerialObject.MobileClientDisplayVersion = oldUser.MobileClientDisplayVersion;
				userSerialObject.PrivateContainer = oldUser.PrivateContainer;
				userSerialObject.PublicContainer = oldUser.PublicContainer;
				userSerialObject.OwnSettings = oldUser.OwnSettings;
				// Typed parameters save with OnlyActive and generic ones with no flag; the VIP
				// field flag is added only for typed parameters whose VIP change listener reports
				// a change.
				ATUserSaveFlag saveFlag = usesGenericParam ? ATUserSaveFlag.None : ATUserSaveFlag.OnlyActive;
				if (!usesGenericParam && param.HasChangeListener("ChangeListener.User.Vip") && param.HasChanged("ChangeListener.User.Vip"))
				{
					saveFlag |= ATUserSaveFlag.UpdateVipField;
				}
				// The photo is saved when a typed parameter sets UpdatePhoto or a generic
				// parameter contains a Photo entry; it is converted from a data URL and skipped
				// without a photo manager.
				if ((!usesGenericParam && param.UpdatePhoto) || (usesGenericParam && (a_param as ATVisualParamGeneric).ContainsParam("Photo")))
				{
					IATUserPhotoManager userPhotoManager = Base.User.UserPhotoManager;
					if (userPhotoManager != null)
					{
						userPhotoManager.PhotoSave(userGuid, ATPhotoHelper.ConvertFromDataUrl(param.Photo), ATUserSaveFlag.None);
					}
				}
				userManager.UserSave(userSerialObject, saveFlag);
				// Each downstream manager is optional and is notified only when present, in this
				// order and only after the save succeeded.
				IAUPConfigManager presenceConfigManager = Base.Presence.AUPConfigManager;
				if (presenceConfigManager != null)
				{
					presenceConfigManager.UserChanged(oldUser, userSerialObject);
				}
				IPersonManager personManager = Base.Stats.PersonManager;
				if (personManager != null)
				{
					personManager.Update(userSerialObject);
				}
				IUMSUserManager umsUserManager = Base.UM.UMSUserManager;
				if (umsUserManager != null)
				{
					umsUserManager.UserChanged(oldUser, userSerialObject);
					if (param.VoicemailPinChanged)
					{
						umsUserManager.ChangeVoiceMailPIN(userSerialObject.ObjectGuid, param.VoicemailPin);
					}
				}
				IIntegrationManager integrationManager = Base.Integration.IntegrationManager;
				if (integrationManager != null)
				{
					integrationManager.UserChanged(oldUser, userSerialObject);
				}
				if (!param.TelephonyNotAvailable)
				{
					// Source 0 removes every line that has a GUID and is neither an any-device nor
					// a conference line; the GUIDs are collected into an array first so that the
					// collection is not modified while it is being enumerated.
					if (param.PrimaryLineSource == 0)
					{
						ATGuid[] lineGuids = (from v in param.VirtualLines.VirtualLines.Values.Cast<CFGVirtualLineParm>()
                                          where !v.Guid.Equals(ATGuid.EmptyGuid()) && !v.IsAnyDeviceLine && !v.IsConferenceLine
                                          select v.Guid).ToArray();
						foreach (ATGuid lineGuid in lineGuids)
						{
							param.VirtualLines.RemoveVirtualLine(lineGuid);
						}
					}
					else
					{
						// For other sources, an empty primary line takes the telephone number when
						// the source is 1, and gets a new GUID if it has none.
						CFGVirtualLineParm primaryVirtualLine = param.VirtualLines.GetPrimaryVirtualLine();
						if (primaryVirtualLine != null)
						{
							if (primaryVirtualLine.LineInfo.Length == 0 && param.PrimaryLineSource == 1)
							{
								primaryVirtualLine.LineInfo = param.TelephoneNumber;
							}
							if (primaryVirtualLine.Guid == ATGuid.EmptyGuid() && param.PrimaryLineSource > 0)
							{
								primaryVirtualLine.Guid = ATGuid.NewGuid();
							}
						}
					}
					// In these display-name modes, the virtual line manager formats each line's
					// name against the new user. A throwaway serial object holds the line's child
					// index and real line GUID, and only the resulting name is copied back. Lines
					// without a GUID are skipped.
					if (ATConfigFile.LineDisplayName == ATLineDisplayNames.LineAndLineNameWithoutInt || (ATConfigFile.LineDisplayName == ATLineDisplayNames.LineNameFromUserWithoutInt && usesGenericParam))
					{
						IATTConfigManager telephonyConfigManager = ConfigVisTelephonyServices.GetTelephonyConfigManager();
						if (telephonyConfigManager != null)
						{
							IATTVirtualLineManager virtualLineManager = telephonyConfigManager.VirtualLineManager;
							if (virtualLineManager != null)
							{
								foreach (CFGVirtualLineParm virtualLine in param.VirtualLines.VirtualLines.Values)
								{
									if (!virtualLine.Guid.Equals(ATGuid.EmptyGuid()))
									{
										ATTVirtualLineObjectSerial virtualLineObject = new ATTVirtualLineObjectSerial(ATGuid.EmptyGuid(), DateTime.Now)
										{
											ChildIndex = virtualLine.ChildIndex,
											PrimaryLine = virtualLine.RealLineGuid
										};
										virtualLineManager.FormatName(ref virtualLineObject, userSerialObject);
										virtualLine.Name = virtualLineObject.Name;
									}
								}
							}
						}
					}
					// Lines go to the virtual-line action manager when they changed, when the
					// primary source changed, or always for generic parameters; every line is
					// assigned to this user and the two flags are derived from sources 1 and 3.
					if ((param.HasChanged("ChangeListener.User.VirtualLines") || param.PrimaryLineSource != param.OldPrimaryLineSource) || usesGenericParam)
					{
						IATVisualActionManager virtualLineActionManager = ATLoaderServices.GetObject("ConfigModule", "ActionManager.TelConfig.ActionManagerVirtualLine") as IATVisualActionManager;
						if (virtualLineActionManager != null)
						{
							CFGVirtualLineCollectionParam linesParam = param.VirtualLines;
							foreach (CFGVirtualLineParm ownedLine in param.VirtualLines.VirtualLines.Values)
							{
								ownedLine.LineOwnerGuid = userGuid;
							}
							linesParam.SyncUserNumber = (param.PrimaryLineSource == 1);
							linesParam.DynamicPrimaryLine = (param.PrimaryLineSource == 3);
							IATVisualActionResult result = virtualLineActionManager.ExecuteAction(a_containerID, a_objectID, "Type.VirtualLine", "VirtualLine.ActionVirtualLineModify", linesParam);
							// The user is already saved at this point; the failing line result is
							// returned with the user's current timestamp.
							if (result.Result == ATVisualServices.EnActionResult.ERROR)
							{
								result.ModifyTimeStamp = GetModifyTimeStamp(userGuid);
								return result;
							}
						}
					}
				}
				// UMS data and SIP credentials are applied last, only after the line handling
				// succeeded.
				FactoryUser.CreateSerialObject_UserUMS(a_objectID, a_containerID, param);
				FactoryUser.SetSipSoftphoneCredentials(userGuid, param.SIPUsername, param.SIPPassword);
				return new ATVisualActionResultOk();
			}
			catch (ATDirectoryNotUniqueException)
			{
				return new ATVisualActionResultError(new ATVisualParamObjectError(Base.ResX.Ids_ErrNotUniqueObjectUser(param.FirstName + " " + param.LastName)));
			}
			catch (ATSecurityException ex)
			{
				return new ATVisualActionResultError(new ATVisualParamObjectError(Base.ResX.Ids_ErrUserSaveException + " " + ex.GetExceptionMessage()), GetModifyTimeStamp(userGuid));
			}
			catch (ATUserExceptionPasswordComplexity ex)
			{
				return new ATVisualActionResultError(new ATVisualParamObjectError(Base.ResX.Ids_ErrUserSaveException + " " + ex.Message));
			}
			catch (ATUserExceptionDirObjectModified ex)
			{
				return new ATVisualActionResultError(new ATVisualParamObjectError(Base.ResX.Ids_ErrUserSaveException + " " + ex.Message));
			}
			catch (Exception ex)
			{
				return new ATVisualActionResultError(new ATVisualParamObjectError(Base.ResX.Ids_ErrUserSaveException + " " + ex.Message), GetModifyTimeStamp(userGuid));
			}
		}

		public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
		{
			ATVisualActionInfo actionInfo = BuildVisualActionInfo(a_objectType, "User.ObjectType");
			actionInfo.AddProperty("DefaultAction", true);
			actionInfo.AddProperty("DisplayStyle", ATVisualServices.EnDisplayStyle.Button);
			return actionInfo;
		}

		public override ATVisualParamGeneric GetGenericParameter(string a_containerID, string a_objectID)
		{
			return FactoryUser.CreateGenericParm(a_containerID, (CFGUser)GetParameter(a_containerID, a_objectID));
		}

		/// <summary>
		/// Returns DateTime.MinValue when no user manager is available.
		/// </summary>
		private DateTime GetModifyTimeStamp(ATGuid a_userID)
		{
			IATUserManager userManager = Base.User.UserManager;
			if (userManager != null)
			{
				return userManager.UserGet(a_userID, ATUserIncludeFlag.Settings, false, ATUserIncludeFlag.None).ModifyTimeStamp;
			}
			return DateTime.MinValue;
		}
	}
}
