using System;

using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Settings;
using CALBEREL.Atlas.Telephony.Config;
using CALBEREL.Atlas.Visualization;

namespace CALBEREL.Atlas.Visualization.Config.Template
{
	/// <summary>
	/// Visualization action for the CFGTemplateTelephony parameter object.
	/// </summary>
	[ATVisualActionType(ActionType = ATVisualActionTypes.ConfigTemplateToken, ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.Administrator, IsContainerAction = true)]
	internal class ActionTemplatePropertyTelephony : ActionTemplateBaseTelephony
	{
		#region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		internal ActionTemplatePropertyTelephony()
		{
		}
		#endregion

		#region ATVisualAction - Properties
		/// <summary>
		/// Action id, which identifies this action in an unique way.
		/// Derived classes can overwrite this property.
		/// </summary>
		public override string ActionID
		{
			get { return @"Template.ActionIdProperty.Telephony"; }
		}

		/// <summary>
		/// Action name used by the UI.
		/// Derived classes can overwrite this property.
		/// </summary>
		public override string DisplayName
		{
			get { return ResX.Ids_ActionTemplateProperty; }
		}
		#endregion

		#region ATVisualAction - Methods
		/// <summary>
		/// Executes a visualization action.
		/// </summary>
		/// <param name="a_containerID">Container id, can be empty if this action does not need a container.</param>
		/// <param name="a_objectID">Object id, can be empty if this action does not need an object.</param>
		/// <param name="a_param">Parameter object or null.</param>
		/// <returns>Execution result as an IATVisualActionResult object.</returns>
		public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
		{
			try
			{
				// The cast sits inside the try here; a null or differently typed parameter skips
				// all work and still yields an Ok result.
				CFGTemplateTelephony param = a_param as CFGTemplateTelephony;
				if (param != null)
				{
					// Settings are rebuilt and saved only when the parameter reports a change
					// under its type name; the Telephony config group is updated either way.
					if (param.HasChanged(typeof(CFGTemplateTelephony).Name))
					{
						// Init settings data
						ATTSettingsGeneral settings = new ATTSettingsGeneral(new ATGuid(a_objectID));
						InitSettingsFromParam(param, settings);
						ATUserSettingsManager.Instance.Save(settings);
					}
					// Runs after the settings save, so an exception there skips this update and an
					// error result is returned instead.
					Atlas.Config.Base.Template.UpdateConfigGroup(a_objectID, @"Telephony", param);
				}
			}
			// Errors
			catch (CALBEREL.Atlas.Security.ATSecurityException securityException)
			{
				// Security failures return their own message and are not logged; any other
				// exception is logged before its message is returned.
				return new ATVisualActionResultError(new ATVisualParamObjectError(securityException.GetExceptionMessage()));
			}
			catch (Exception exception)
			{
				LogConfig.Generic.LOG_ERROR(@"ActionTemplatePropertyTelephony.Execute", exception);
				return new ATVisualActionResultError(new ATVisualParamObjectError(exception.Message));
			}

			// Unlike the instant messaging action, the Ok result carries no parameter object back
			// to the caller.
			return new ATVisualActionResultOk();
		}

		/// <summary>
		/// Returns information about this action.
		/// </summary>
		/// <param name="a_objectID">Object id, can be empty if this action does not need an object.</param>
		/// <param name="a_objectType">Object type, for which an action should be returned.</param>
		/// <param name="a_objectInfo">
		/// Additional object information for an object, for which an action should be returned.
		/// This parameter is action specific and can currently use for the 'Relation' parameter the following values:
		/// Empty	- No additional object information
		/// 0		- Parent
		/// 1		- First child
		/// 2		- Either previous, next or last child also first child
		/// 3		- Previous child
		/// 4		- Next child
		/// 5		- Last child
		/// </param>
		/// <returns>Action information.</returns>
		public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
		{
			// Generate action info container
			ATVisualActionInfo actionInfo = new ATVisualActionInfo(ActionID, DisplayName);
			actionInfo.AddProperty(@"Hidden", true); // Do not show in edit mode
			return actionInfo;
		}
		#endregion
	}
}
