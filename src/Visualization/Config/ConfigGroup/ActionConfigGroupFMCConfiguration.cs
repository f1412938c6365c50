using System;
using System.Linq;
using System.Data;
using System.Collections.Generic;

using CALBEREL.Atlas;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Resource;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Config.Base;

namespace CALBEREL.Atlas.Visualization.Config.ConfigGroup
{
	/// <summary>
	/// Shown only when the installation has the config group feature and the object is a config
	/// group. In every other case it is hidden.
	/// </summary>
	[ATVisualActionTypeAttribute(ActionType = ATVisualActionTypes.ACTION_RETURN_OBJECT_BY_ID)]
	class ActionConfigGroupFMCConfiguration : Telephony.ActionBaseFMCConfiguration
	{
		internal ActionConfigGroupFMCConfiguration()
			: base()
		{
		}

		/// <summary>
		/// Gets the id of the action.
		/// </summary>
		public override String ActionID
		{
			get
			{
				// Only the display name and the visibility rules differ from the base; everything
				// else comes from ActionBaseFMCConfiguration.
				return "ConfigGroup.ActionFMCConfiguration";
			}
		}

		/// <summary>
		/// Gets the display name of the action. The name is used for example in menus and tooltips.
		/// </summary>
		public override String DisplayName
		{
			get
			{
				// The resource text is filled in with the any-device softphone name, so the menu
				// entry is worded for this device type.
				return CALBEREL.Atlas.Config.Base.ResX.Ids_ActionConfigGroupFMCConfiguration(CALBEREL.Atlas.Config.Base.ResX.Ids_Config_AnyDeviceSoftphone);
			}
		}

		/// <summary>
		/// Gets infos about the action.
		/// </summary>
		/// <param name="a_objectID">The id of the object.</param>
		/// <param name="a_objectType">The type of the object.</param>
		/// <param name="a_objectInfo">Additional infos, type depends on objecttype.</param>
		/// <returns>ATVisualActionInfo.</returns>
		public override ATVisualActionInfo GetActionInfo(String a_objectID,
													     String a_objectType,
													     Object a_objectInfo)
		{
			var actionInfo = new ATVisualActionInfo(ActionID, DisplayName);
			actionInfo.AddProperty(ATVisualPropertyNames.HeaderMenuAction, true);

			// Hidden and Separator never apply together. ActionConfigGroupUserReset adds its
			// separator only when the feature is missing, the opposite case.
			if ((!ATInstallation.HasFeature(ATInstallationFeatures.USER_CONFIG_GROUP)) ||
				(a_objectType != @"ConfigGroup.ObjectType"))
				actionInfo.AddProperty(ATVisualPropertyNames.Hidden, true);
			else
				actionInfo.AddProperty(ATVisualPropertyNames.Separator, true);

			return actionInfo;
		}
	}
}
