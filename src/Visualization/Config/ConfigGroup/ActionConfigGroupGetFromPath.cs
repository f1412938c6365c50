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
	/// A hidden helper action that is never listed in a menu. It returns the config groups found
	/// for a path as one comma-separated string.
	/// </summary>
	[ATVisualActionTypeAttribute(ActionType = ATVisualActionTypes.ACTION_RETURN_OBJECT_BY_ID)]
	class ActionConfigGroupGetFromPath : ATVisualAction
	{
		internal ActionConfigGroupGetFromPath()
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
				// Callers find this action by its id, so changing the string breaks them.
				return "ConfigGroup.ActionIdGetFromPath";
			}
		}

		/// <summary>
		/// Gets the display name of the action. The name is used for example in menus and tooltips.
		/// </summary>
		public override String DisplayName
		{
			get
			{
				return String.Empty;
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
				// a_objectID is taken as the path, not as a GUID. If no group is found, the result
				// is an empty string, not an error.
				return new ATVisualActionResultOk(new ATVisualParamString(String.Join(@",", CALBEREL.Atlas.Config.Base.ConfigGroup.GetFromPath(a_objectID).Select(g => g.ToString()))));
			}
			catch (ATSecurityException e)
			{
				// Security errors use GetExceptionMessage for their user-facing text. Every other
				// exception passes on its raw Message, and nothing is logged.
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
			actionInfo.AddProperty(ATVisualPropertyNames.Hidden, true);
			return actionInfo;
		}

		/// <summary>
		/// Returns the parameter for this action.
		/// </summary>
		/// <param name="a_containerID">The id of the container object.</param>
		/// <param name="a_objectID">The id of the object.</param>
		/// <returns>The IATVisualParamObject.</returns>
		/// <seealso cref="ATVisualAction" />
		public override IATVisualParamObject GetParameter(String a_containerID, String a_objectID)
		{
			// There is no dialog, so the caller has no parameter to fill in.
			return null;
		}
	}
}
