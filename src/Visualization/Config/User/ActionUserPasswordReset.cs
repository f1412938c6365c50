using CALBEREL.Atlas;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.MessageStore;
using CALBEREL.Atlas.MessageStore.MailTemplates;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.User.Language;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using System;
using System.Collections.Generic;
using Base = CALBEREL.Atlas.Config.Base;
namespace CALBEREL.Atlas.Visualization.Config.User
{
	[ATVisualActionType(ActionType = ATVisualActionTypes.PasswordReset, ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.Default)]
	internal class ActionUserPasswordReset : ActionBase
	{
		public override string ActionID
		{
			get
			{
				return "User.ActionPasswordReset";
			}
		}

		public override string DisplayName
		{
			get
			{
				return Base.ResX.Ids_MenuActionPasswordReset;
			}
		}

		public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
		{
			CFGPasswordReset cFGPasswordReset = null;
			bool usesGenericParam = false;
			if ((cFGPasswordReset = (a_param as CFGPasswordReset)) == null)
			{
				ATVisualParamGeneric aTVisualParamGeneric = null;
				if ((aTVisualParamGeneric = (a_param as ATVisualParamGeneric)) == null)
				{
					return new ATVisualActionResultError(new ATVisualParamObjectError(Base.ResX.Ids_ErrActionWrongObjectType));
				}
				try
				{
					cFGPasswordReset = FactoryUser.GetCFGPasswordResetParam(aTVisualParamGeneric);
					usesGenericParam = true;
				}
				catch (Exception ex)
				{
					return new ATVisualActionResultError(new ATVisualParamObjectError(ex.Message));
				}
			}
			try
			{
				if (cFGPasswordReset.PasswordModeAutomatic)
				{
					cFGPasswordReset.Password = (cFGPasswordReset.PasswordConfirm = ATPasswordGenerator.CreatePassword(ATUserPasswordComplexity.WithUpperAndLowerCaseLetterAndNumber, 8));
				}
				if (cFGPasswordReset.Password != cFGPasswordReset.PasswordConfirm)
				{
					return new ATVisualActionResultError(new ATVisualParamObjectError(Base.ResX.Ids_ErrWrongPwdConfirm));
				}
				if (cFGPasswordReset.UpdateInDatabase)
				{
					IATUserManager userManager = Base.User.UserManager;
					var aTGuid = ATGuid.Parse(a_objectID);
					userManager.UserResetPassword(aTGuid, cFGPasswordReset.Password);
					if (cFGPasswordReset.PasswordModeAutomatic)
					{
						try
						{
							SendMail(userManager.UserGet(aTGuid, ATUserIncludeFlag.Settings, false, ATUserIncludeFlag.None), cFGPasswordReset.Password);
						}
						catch (Exception ex2)
						{
							cFGPasswordReset.SendMailFailedMessage = ex2.Message;
						}
					}
				}
				if (usesGenericParam)
				{
					return new ATVisualActionResultOk(FactoryUser.CreateGenericParm(a_containerID, cFGPasswordReset));
				}
				return new ATVisualActionResultOk(cFGPasswordReset);
			}
			catch (Exception ex3)
			{
				return new ATVisualActionResultError(new ATVisualParamObjectError(Base.ResX.Ids_ErrPasswordChangeException + " " + ex3.Message));
			}
		}

		public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
		{
			ATVisualActionInfo aTVisualActionInfo = BuildVisualActionInfo(a_objectType, "User.ObjectType");
			aTVisualActionInfo.AddProperty("Hidden", true);
			return aTVisualActionInfo;
		}

		public override ATVisualParamGeneric GetGenericParameter(string a_containerID, string a_objectID)
		{
			return FactoryUser.CreateGenericParm(a_containerID, GetParameter(a_containerID, a_objectID) as CFGPasswordReset);
		}

		public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
		{
			return FactoryUser.CreateParamObject_PasswordReset(ActionID, a_containerID, a_objectID, null);
		}

		private void SendMail(ATUserSerial user, string password)
		{
			IATUserLanguageManager userLanguageManager = Base.User.UserLanguageManager;
			if (userLanguageManager != null)
			{
				IMessageStoreMailSender messageStoreMailSender = Base.MessageStore.MessageStoreMailSender;
				if (messageStoreMailSender != null)
				{
					MailTemplateLoader mailTemplateLoader = new MailTemplateLoader("UserPasswordResetMailConfig");
					if (mailTemplateLoader != null)
					{
						mailTemplateLoader.Reload();
						MailTemplate template = mailTemplateLoader.GetTemplate(userLanguageManager.GetUserLanguage(user.ObjectGuid));
						if (template != null)
						{
							Dictionary<string, string> dictionary = new Dictionary<string, string>();
							dictionary.Add("[USER_LOGIN_NAME]", user.AccountName);
							dictionary.Add("[USER_PASSWORD]", password);
							MailItem mailItem = template.CreateMailItem(dictionary);
							mailItem.To = user.Email;
							messageStoreMailSender.SendEmailAsync(mailItem);
						}
					}
				}
			}
		}
	}
}
