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
			ATGuid aTGuid = new ATGuid(a_objectID);
			bool usesGenericParam = false;
			CFGUser cFGUser = (a_param as CFGUser);
			if (cFGUser == null)
			{
				ATVisualParamGeneric aTVisualParamGeneric = (a_param as ATVisualParamGeneric);
				if (aTVisualParamGeneric == null)
				{
					return new ATVisualActionResultError(new ATVisualParamObjectError(Base.ResX.Ids_ErrActionWrongObjectType));
				}
				usesGenericParam = true;
				try
				{
					cFGUser = FactoryUser.GetCFGUserParm(aTVisualParamGeneric, ActionID);
				}
				catch (Exception ex)
				{
					return new ATVisualActionResultError(new ATVisualParamObjectError(ex.Message));
				}
			}
			if (!cFGUser.TelephonyNotAvailable)
			{
				if (cFGUser.PrimaryLineSource == 1 && cFGUser.TelephoneNumber.Length > 0)
				{
					CFGResolveLineAddressParm a_param2 = new CFGResolveLineAddressParm(cFGUser.TelephoneNumber, aTGuid);
					IATVisualActionResult iATVisualActionResult = new ActionResolveLineAddress().Execute(a_containerID, a_objectID, a_param2);
					switch (iATVisualActionResult.Result)
					{
					case ATVisualServices.EnActionResult.OK:
						cFGUser.TelephoneNumber = ((CFGResolveLineAddressParm)iATVisualActionResult.Param).ResolvedLineAddress;
						break;
					case ATVisualServices.EnActionResult.ERROR:
						return new ATVisualActionResultError(new ATVisualParamObjectError(((ATVisualParamObjectError)iATVisualActionResult.Param).Message, 1));
					}
				}
				if (cFGUser.PrimaryLineSource == 2 && cFGUser.VirtualLines.GetPrimaryVirtualLine().LineInfo.Length == 0)
				{
					return new ATVisualActionResultError(new ATVisualParamObjectError(Base.ResX.Ids_OtherVLineWithoutNumber, 1));
				}
			}
			if (cFGUser.CfgMailBoxAccessType == CFGUser.emAccessType.eMAPIIntegrated && !cFGUser.AllowWindowsLogin)
			{
				return new ATVisualActionResultError(new ATVisualParamObjectError(Base.ResX.Ids_MapiWithoutWinLogin));
			}
			try
			{
				IATUserManager userManager = Base.User.UserManager;
				ATUserSerial aTUserSerial = FactoryUser.CreateSerialObject_User(ActionID, a_containerID, a_objectID, userManager, cFGUser);
				if (cFGUser.PasswordChanged)
				{
					userManager.UserResetPassword(aTGuid, cFGUser.Password);
				}
				ATUserSerial aTUserSerial2 = userManager.UserGet(aTGuid, ATUserIncludeFlag.Settings, false, ATUserIncludeFlag.None);
				if (cFGUser.PasswordChanged)
				{
					aTUserSerial.ModifyTimeStamp = aTUserSerial2.ModifyTimeStamp;
				}
				if (new ATGuid(a_containerID).IsEmptyGuid)
				{
					a_containerID = aTUserSerial2.ParentObjectGuid.ToString();
				}
				aTUserSerial.DesktopClientDisplayVersion = aTUserSerial2.DesktopClientDisplayVersion;
				aTUserSerial.MobileClientDisplayVersion = aTUserSerial2.MobileClientDisplayVersion;
				aTUserSerial.PrivateContainer = aTUserSerial2.PrivateContainer;
				aTUserSerial.PublicContainer = aTUserSerial2.PublicContainer;
				aTUserSerial.OwnSettings = aTUserSerial2.OwnSettings;
				ATUserSaveFlag aTUserSaveFlag = usesGenericParam ? ATUserSaveFlag.None : ATUserSaveFlag.OnlyActive;
				if (!usesGenericParam && cFGUser.HasChangeListener("ChangeListener.User.Vip") && cFGUser.HasChanged("ChangeListener.User.Vip"))
				{
					aTUserSaveFlag |= ATUserSaveFlag.UpdateVipField;
				}
				if ((!usesGenericParam && cFGUser.UpdatePhoto) || (usesGenericParam && (a_param as ATVisualParamGeneric).ContainsParam("Photo")))
				{
					IATUserPhotoManager userPhotoManager = Base.User.UserPhotoManager;
					if (userPhotoManager != null)
					{
						userPhotoManager.PhotoSave(aTGuid, ATPhotoHelper.ConvertFromDataUrl(cFGUser.Photo), ATUserSaveFlag.None);
					}
				}
				userManager.UserSave(aTUserSerial, aTUserSaveFlag);
				IAUPConfigManager aUPConfigManager = Base.Presence.AUPConfigManager;
				if (aUPConfigManager != null)
				{
					aUPConfigManager.UserChanged(aTUserSerial2, aTUserSerial);
				}
				IPersonManager personManager = Base.Stats.PersonManager;
				if (personManager != null)
				{
					personManager.Update(aTUserSerial);
				}
				IUMSUserManager uMSUserManager = Base.UM.UMSUserManager;
				if (uMSUserManager != null)
				{
					uMSUserManager.UserChanged(aTUserSerial2, aTUserSerial);
					if (cFGUser.VoicemailPinChanged)
					{
						uMSUserManager.ChangeVoiceMailPIN(aTUserSerial.ObjectGuid, cFGUser.VoicemailPin);
					}
				}
				IIntegrationManager integrationManager = Base.Integration.IntegrationManager;
				if (integrationManager != null)
				{
					integrationManager.UserChanged(aTUserSerial2, aTUserSerial);
				}
				if (!cFGUser.TelephonyNotAvailable)
				{
					if (cFGUser.PrimaryLineSource == 0)
					{
						ATGuid[] array = (from v in cFGUser.VirtualLines.VirtualLines.Values.Cast<CFGVirtualLineParm>()
                                          where !v.Guid.Equals(ATGuid.EmptyGuid()) && !v.IsAnyDeviceLine && !v.IsConferenceLine
                                          select v.Guid).ToArray();
						foreach (ATGuid lineGuid in array)
						{
							cFGUser.VirtualLines.RemoveVirtualLine(lineGuid);
						}
					}
					else
					{
						CFGVirtualLineParm primaryVirtualLine = cFGUser.VirtualLines.GetPrimaryVirtualLine();
						if (primaryVirtualLine != null)
						{
							if (primaryVirtualLine.LineInfo.Length == 0 && cFGUser.PrimaryLineSource == 1)
							{
								primaryVirtualLine.LineInfo = cFGUser.TelephoneNumber;
							}
							if (primaryVirtualLine.Guid == ATGuid.EmptyGuid() && cFGUser.PrimaryLineSource > 0)
							{
								primaryVirtualLine.Guid = ATGuid.NewGuid();
							}
						}
					}
					if (ATConfigFile.LineDisplayName == ATLineDisplayNames.LineAndLineNameWithoutInt || (ATConfigFile.LineDisplayName == ATLineDisplayNames.LineNameFromUserWithoutInt && usesGenericParam))
					{
						IATTConfigManager telephonyConfigManager = ConfigVisTelephonyServices.GetTelephonyConfigManager();
						if (telephonyConfigManager != null)
						{
							IATTVirtualLineManager virtualLineManager = telephonyConfigManager.VirtualLineManager;
							if (virtualLineManager != null)
							{
								foreach (CFGVirtualLineParm virtualLine in cFGUser.VirtualLines.VirtualLines.Values)
								{
									if (!virtualLine.Guid.Equals(ATGuid.EmptyGuid()))
									{
										ATTVirtualLineObjectSerial aTTVirtualLineObjectSerial = new ATTVirtualLineObjectSerial(ATGuid.EmptyGuid(), DateTime.Now)
										{
											ChildIndex = virtualLine.ChildIndex,
											PrimaryLine = virtualLine.RealLineGuid
										};
										virtualLineManager.FormatName(ref aTTVirtualLineObjectSerial, aTUserSerial);
										virtualLine.Name = aTTVirtualLineObjectSerial.Name;
									}
								}
							}
						}
					}
					if ((cFGUser.HasChanged("ChangeListener.User.VirtualLines") || cFGUser.PrimaryLineSource != cFGUser.OldPrimaryLineSource) || usesGenericParam)
					{
						IATVisualActionManager iATVisualActionManager = ATLoaderServices.GetObject("ConfigModule", "ActionManager.TelConfig.ActionManagerVirtualLine") as IATVisualActionManager;
						if (iATVisualActionManager != null)
						{
							CFGVirtualLineCollectionParam cFGVirtualLineCollectionParam = cFGUser.VirtualLines;
							foreach (CFGVirtualLineParm ownedLine in cFGUser.VirtualLines.VirtualLines.Values)
							{
								ownedLine.LineOwnerGuid = aTGuid;
							}
							cFGVirtualLineCollectionParam.SyncUserNumber = (cFGUser.PrimaryLineSource == 1);
							cFGVirtualLineCollectionParam.DynamicPrimaryLine = (cFGUser.PrimaryLineSource == 3);
							IATVisualActionResult iATVisualActionResult2 = iATVisualActionManager.ExecuteAction(a_containerID, a_objectID, "Type.VirtualLine", "VirtualLine.ActionVirtualLineModify", cFGVirtualLineCollectionParam);
							if (iATVisualActionResult2.Result == ATVisualServices.EnActionResult.ERROR)
							{
								iATVisualActionResult2.ModifyTimeStamp = GetModifyTimeStamp(aTGuid);
								return iATVisualActionResult2;
							}
						}
					}
				}
				FactoryUser.CreateSerialObject_UserUMS(a_objectID, a_containerID, cFGUser);
				FactoryUser.SetSipSoftphoneCredentials(aTGuid, cFGUser.SIPUsername, cFGUser.SIPPassword);
				return new ATVisualActionResultOk();
			}
			catch (ATDirectoryNotUniqueException)
			{
				return new ATVisualActionResultError(new ATVisualParamObjectError(Base.ResX.Ids_ErrNotUniqueObjectUser(cFGUser.FirstName + " " + cFGUser.LastName)));
			}
			catch (ATSecurityException ex5)
			{
				return new ATVisualActionResultError(new ATVisualParamObjectError(Base.ResX.Ids_ErrUserSaveException + " " + ex5.GetExceptionMessage()), GetModifyTimeStamp(aTGuid));
			}
			catch (ATUserExceptionPasswordComplexity ex6)
			{
				return new ATVisualActionResultError(new ATVisualParamObjectError(Base.ResX.Ids_ErrUserSaveException + " " + ex6.Message));
			}
			catch (ATUserExceptionDirObjectModified ex7)
			{
				return new ATVisualActionResultError(new ATVisualParamObjectError(Base.ResX.Ids_ErrUserSaveException + " " + ex7.Message));
			}
			catch (Exception ex8)
			{
				return new ATVisualActionResultError(new ATVisualParamObjectError(Base.ResX.Ids_ErrUserSaveException + " " + ex8.Message), GetModifyTimeStamp(aTGuid));
			}
		}

		public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
		{
			ATVisualActionInfo aTVisualActionInfo = BuildVisualActionInfo(a_objectType, "User.ObjectType");
			aTVisualActionInfo.AddProperty("DefaultAction", true);
			aTVisualActionInfo.AddProperty("DisplayStyle", ATVisualServices.EnDisplayStyle.Button);
			return aTVisualActionInfo;
		}

		public override ATVisualParamGeneric GetGenericParameter(string a_containerID, string a_objectID)
		{
			return FactoryUser.CreateGenericParm(a_containerID, (CFGUser)GetParameter(a_containerID, a_objectID));
		}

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
