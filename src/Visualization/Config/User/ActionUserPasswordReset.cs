/*
 * Resets a user's password from the configuration UI, taking either a typed password-reset
 * parameter or a generic parameter that FactoryUser converts into one. Execute can generate a
 * random password and checks it against its confirmation. When UpdateInDatabase is set, it writes
 * the password through the user manager and, for generated passwords, mails it using a template in
 * the user's language. The parameter is returned in the form it arrived in, so a generic caller
 * gets a generic parameter back.
 */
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
			CFGPasswordReset param = null;
			bool usesGenericParam = false;
			// A typed CFGPasswordReset is used as is; otherwise a generic parameter is converted,
			// and usesGenericParam records that the reply must be converted back.
			if ((param = (a_param as CFGPasswordReset)) == null)
			{
				ATVisualParamGeneric genericParam = null;
				if ((genericParam = (a_param as ATVisualParamGeneric)) == null)
				{
					return new ATVisualActionResultError(new ATVisualParamObjectError(Base.ResX.Ids_ErrActionWrongObjectType));
				}
				try
				{
					param = FactoryUser.GetCFGPasswordResetParam(genericParam);
					usesGenericParam = true;
				}
				catch (Exception ex)
				{
					// Conversion errors are returned as an error result carrying the exception
					// message, not rethrown.
					return new ATVisualActionResultError(new ATVisualParamObjectError(ex.Message));
				}
			}
			try
			{
				if (param.PasswordModeAutomatic)
				{
					// Generated passwords are 8 characters with upper- and lower-case letters and
					// digits; writing the same value to both fields lets the confirmation check
					// below pass.
					param.Password = (param.PasswordConfirm = ATPasswordGenerator.CreatePassword(ATUserPasswordComplexity.WithUpperAndLowerCaseLetterAndNumber, 8));
				}
				if (param.Password != param.PasswordConfirm)
				{
					return new ATVisualActionResultError(new ATVisualParamObjectError(Base.ResX.Ids_ErrWrongPwdConfirm));
				}
				// Without UpdateInDatabase nothing is stored or mailed; the password, possibly
				// generated, is only returned in the parameter.
				if (param.UpdateInDatabase)
				{
					IATUserManager userManager = Base.User.UserManager;
					var userGuid = ATGuid.Parse(a_objectID);
					userManager.UserResetPassword(userGuid, param.Password);
					// Mail goes out only for generated passwords, after the reset has succeeded;
					// the user is reloaded with settings to obtain the account name and email
					// address.
					if (param.PasswordModeAutomatic)
					{
						try
						{
							SendMail(userManager.UserGet(userGuid, ATUserIncludeFlag.Settings, false, ATUserIncludeFlag.None), param.Password);
						}
						catch (Exception ex)
						{
							// A mail failure does not undo the reset: its message travels back in
							// the parameter while the action still reports success.
							param.SendMailFailedMessage = ex.Message;
						}
					}
				}
				if (usesGenericParam)
				{
					return new ATVisualActionResultOk(FactoryUser.CreateGenericParm(a_containerID, param));
				}
				return new ATVisualActionResultOk(param);
			}
			catch (Exception ex)
			{
				// Failures from parsing the object ID or resetting the password are reported with
				// the localized password-change prefix.
				return new ATVisualActionResultError(new ATVisualParamObjectError(Base.ResX.Ids_ErrPasswordChangeException + " " + ex.Message));
			}
		}

		public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
		{
			ATVisualActionInfo actionInfo = BuildVisualActionInfo(a_objectType, "User.ObjectType");
			actionInfo.AddProperty("Hidden", true);
			return actionInfo;
		}

		public override ATVisualParamGeneric GetGenericParameter(string a_containerID, string a_objectID)
		{
			return FactoryUser.CreateGenericParm(a_containerID, GetParameter(a_containerID, a_objectID) as CFGPasswordReset);
		}

		public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
		{
			return FactoryUser.CreateParamObject_PasswordReset(ActionID, a_containerID, a_objectID, null);
		}

		/// <summary>
		/// Does nothing when the language manager, the mail sender or a template for the user's
		/// language is missing. The template set is reloaded on every call, the account name and
		/// password replace their placeholders, and the mail is addressed to the user's stored
		/// email.
		/// </summary>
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
							Dictionary<string, string> placeholders = new Dictionary<string, string>();
							placeholders.Add("[USER_LOGIN_NAME]", user.AccountName);
							placeholders.Add("[USER_PASSWORD]", password);
							MailItem mailItem = template.CreateMailItem(placeholders);
							mailItem.To = user.Email;
							messageStoreMailSender.SendEmailAsync(mailItem);
						}
					}
				}
			}
		}
	}
}
