/*
 * Defines the federation property action for templates, which is marked hidden. GetParameter
 * prepares a CFGTemplateFederation: it sets the general function mask, fills template base values
 * for the object and attaches a change listener. Execute writes an edited parameter back through
 * the "Federation" config group and turns exceptions into error results.
 */
using System;

using static CALBEREL.Atlas.Config.LogConfig;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Visualization;
using Base = CALBEREL.Atlas.Config.Base;

namespace CALBEREL.Atlas.Visualization.Config.Template
{
	[ATVisualActionType(ActionType = ATVisualActionTypes.ACTION_CONTAINER, ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.ACTION_AUTH_NO, IsContainerAction = true)]
	class ActionTemplatePropertyFederation : ATVisualAction
	{
		internal ActionTemplatePropertyFederation() { }

		public override string ActionID
		{
			get { return "Template.ActionIdProperty.Federation"; }
		}

		public override string DisplayName
		{
			get { return Base.ResX.Ids_ActionTemplateProperty; }
		}

		public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
		{
			try
			{
				CFGTemplateFederation param = a_param as CFGTemplateFederation;
				// A null parameter or one of another type skips the update and falls through to
				// the Ok result at the end, so nothing is written but success is reported.
				if (param != null)
				{
					Base.Template.UpdateConfigGroup(a_objectID, "Federation", param);

					return new ATVisualActionResultOk();
				}
			}
			catch (ATSecurityException se)
			{
				// Security exceptions are returned with their formatted message and are not
				// logged, unlike the general catch below.
				return new ATVisualActionResultError(new ATVisualParamObjectError(se.GetExceptionMessage()));
			}
			catch (Exception e)
			{
				Generic.LOG_ERROR("ActionTemplatePropertyFederation.Execute", e);
				return new ATVisualActionResultError(new ATVisualParamObjectError(e.Message));
			}

			return new ATVisualActionResultOk();
		}

		public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
		{
			ATVisualActionInfo actionInfo = new ATVisualActionInfo(ActionID, DisplayName);

			// Hidden is set to true no matter which object is passed.
			actionInfo.AddProperty("Hidden", true);

			return actionInfo;
		}

		public override IATVisualParamObject GetParameter(string containerID, string objectID)
		{
			CFGTemplateFederation param = new CFGTemplateFederation();
			// The mask is set before InitTemplateBase fills the base fields for this object ID.
			param.FunctionMasked = CFGTemplateFederation.FunctionTypes.General;

			Base.Template.InitTemplateBase(objectID, "Federation", param);
			param.AddChangeListener();

			return param;
		}
	}
}
