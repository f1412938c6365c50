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
	/// Resets every user of the config group through the user reset base action. Action logging is
	/// switched off for it.
	/// </summary>
	[ATVisualActionTypeAttribute(ActionType = ATVisualActionTypes.ACTION_RETURN_NONE)]
	[ATVisualActionLoggingAttribute(LoggingEnabled=false)]
	class ActionConfigGroupUserReset : User.ActionUserResetBase
	{
		internal ActionConfigGroupUserReset()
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
				return "ConfigGroup.ActionUserReset";
			}
		}

		/// <summary>
		/// Gets the display name of the action. The name is used for example in menus and tooltips.
		/// </summary>
		public override String DisplayName
		{
			get
			{
				return CALBEREL.Atlas.Config.Base.ResX.Ids_ActionConfigGroupUserReset;
			}
		}

		/// <summary>
		/// Executes the action.
		/// </summary>
		/// <param name="a_containerID">The id of the current container object.</param>
		/// <param name="a_objectID">The id of the object to execute.</param>
		/// <param name="a_param">Parameter.</param>
		/// <returns>IATVisualActionResult.</returns>
		public override IATVisualActionResult Execute(String a_containerID,
													  String a_objectID,
													  IATVisualParamObject a_param)
		{
			try
			{
				User.CFGUserReset param = null;
				if ((param = a_param as User.CFGUserReset) != null)
				{
					IATUserManager userManager = null;
					if ((userManager = CALBEREL.Atlas.Config.Base.User.UserManager) != null)
					{
						// The user list is rebuilt from the group's current members here, so a
						// list sent in by the caller is replaced. Each entry uses the group GUID
						// as its container id.
						param.Users = userManager.UserGetByConfigGroup(new ATGuid(a_objectID)).Select(g => new CFGBaseDirectoryObject(a_objectID, g.ToString())).ToList();
						// The real reset runs in the base action under this ActionID.
						this.ExecuteAction(ActionID, param);
					}
				}

				// Ok is also returned when the parameter is not a CFGUserReset or there is no user
				// manager, and in those cases nothing is reset.
				return new ATVisualActionResultOk();
			}
			catch (ATSecurityException e)
			{
				return new ATVisualActionResultError(new ATVisualParamObjectError(e.GetExceptionMessage()));
			}
			catch (Exception e)
			{
				return new ATVisualActionResultError(new ATVisualParamObjectError(e.Message));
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

			// Hidden on any object that is not a config group.
			if (a_objectType != @"ConfigGroup.ObjectType")
				actionInfo.AddProperty(ATVisualPropertyNames.Hidden, true);

			// The separator is needed only without the feature, because otherwise the FMC
			// configuration action supplies it.
			if (!ATInstallation.HasFeature(ATInstallationFeatures.USER_CONFIG_GROUP))
				actionInfo.AddProperty(ATVisualPropertyNames.Separator, true);

			return actionInfo;
		}

		/// <summary>
		/// Returns the parameter for this action.
		/// </summary>
		/// <param name="a_containerID">The id of the container object.</param>
		/// <param name="a_objectID">The id of the object.</param>
		public override IATVisualParamObject GetParameter(String a_containerID, String a_objectID)
		{
			var configGroup = CALBEREL.Atlas.Config.Base.User.UserManager.ConfigGroupQuery(new ATGuid(a_objectID), false, true, false);

			User.CFGUserReset param = null;
			// UsersExist is checked against a set with just this group in it. The result lets the
			// dialog tell whether the reset would affect anyone.
			SetParameterInfos(param = new User.CFGUserReset()
			{
				UsersExist = CALBEREL.Atlas.Config.Base.User.UserManager.UserAnyByConfigGroup(new HashSet<ATGuid>() { new ATGuid(a_objectID) })
			}, configGroup);

			return param;
		}
	}
}
