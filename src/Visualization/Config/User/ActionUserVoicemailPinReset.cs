/*
 * Deletes the voicemail PIN of the single user named by the object ID through the UMS user
 * manager. The action takes no parameter object, and Execute ignores a_param. When no UMS manager
 * is available it still reports success; any exception becomes an error result with its message.
 */
using CALBEREL.Atlas;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using System;
using System.Collections.Generic;
using Base = CALBEREL.Atlas.Config.Base;
namespace CALBEREL.Atlas.Visualization.Config.User
{
	[ATVisualActionType(ActionType = ATVisualActionTypes.PinReset, ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.Default)]
	internal class ActionUserVoicemailPinReset : ActionBase
	{
		public override string ActionID
		{
			get
			{
				return "User.ActionIdPinReset";
			}
		}

		public override string DisplayName
		{
			get
			{
				return Base.ResX.Ids_MenuActionUserVoicemailPinReset;
			}
		}

		public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
		{
			try
			{
				CALBEREL.Atlas.UMS.IUMSUserManager umsUserManager = Base.UM.UMSUserManager;
				if (umsUserManager != null)
				{
					// The completion callback ignores the GUIDs it receives, so the result depends
					// only on whether this call throws.
					umsUserManager.DeleteVoiceMailPIN(new List<ATGuid>
					{
						new ATGuid(a_objectID)
					}, delegate(IEnumerable<ATGuid> guids)
					{
					});
				}
				return new ATVisualActionResultOk();
			}
			catch (Exception ex)
			{
				return new ATVisualActionResultError(new ATVisualParamObjectError(ex.Message));
			}
		}

		public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
		{
			// Adds a confirmation prompt, shows as a button in the advanced user group, and is
			// hidden when the installation lacks the VoiceMail feature.
			ATVisualActionInfo actionInfo = BuildVisualActionInfo(a_objectType, "User.ObjectType");
			actionInfo.AddProperty("ConfirmText", Base.ResX.Ids_MenuActionUserVoicemailPinResetConfirm);
			actionInfo.AddProperty("DisplayStyle", ATVisualServices.EnDisplayStyle.Button);
			actionInfo.AddProperty("Group", "GroupUserAdvanced");
			if (!ATInstallation.HasFeature(ATInstallationFeatures.VoiceMail))
			{
				actionInfo.AddProperty("Hidden", true);
			}
			return actionInfo;
		}

		public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
		{
			return null;
		}
	}
}
