/*
 * Deletes the voicemail PINs of several users in one call as a container action. Execute reads the
 * user IDs from the keys of a multi-select parameter and hands them all to the UMS user manager.
 * When no UMS manager is present it reports success without touching the parameter.
 */
using CALBEREL.Atlas;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using System;
using System.Collections.Generic;
using System.Linq;
using Base = CALBEREL.Atlas.Config.Base;
namespace CALBEREL.Atlas.Visualization.Config.User
{
	[ATVisualActionType(ActionType = ATVisualActionTypes.PinReset, ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.Default, IsContainerAction = true)]
	internal class ActionUserVoicemailPinResetMultiple : ActionBase
	{
		public override string ActionID
		{
			get
			{
				return "User.ActionIdPinResetMultiple";
			}
		}

		public override string DisplayName
		{
			get
			{
				return Base.ResX.Ids_MenuActionUserVoicemailPinResetMultiple;
			}
		}

		public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
		{
			try
			{
				CALBEREL.Atlas.UMS.IUMSUserManager umsUserManager = Base.UM.UMSUserManager;
				if (umsUserManager != null)
				{
					// The cast to ATVisualParamObjectMultiSelect throws for any other parameter
					// type, and the catch turns that into an error result; an empty selection
					// passes an empty list.
					umsUserManager.DeleteVoiceMailPIN(new List<ATGuid>(from k in ((ATVisualParamObjectMultiSelect)a_param).Objects.Keys
					select new ATGuid(k)), delegate(IEnumerable<ATGuid> guids)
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
			// Built from the ID and display name instead of an object type and flagged as a global
			// resource action; like the single-user variant, it is hidden without the VoiceMail
			// feature.
			ATVisualActionInfo actionInfo = new ATVisualActionInfo(ActionID, DisplayName);
			actionInfo.AddProperty("ConfirmText", Base.ResX.Ids_MenuActionUserVoicemailPinResetConfirmMultiple);
			actionInfo.AddProperty("DisplayStyle", ATVisualServices.EnDisplayStyle.Button);
			actionInfo.AddProperty("Action.Global.Resource", true);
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
