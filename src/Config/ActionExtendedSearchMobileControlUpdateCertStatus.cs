/*
 * Starts a refresh of certificate status through ConfigVisTelephonyServices.UpdateCertStatus,
 * passing null for its first two arguments, and reports success as an OK result without a Param.
 * Any parameter, including null, leads to the same call. GetParameter runs Execute with null, so
 * asking for the parameter also triggers a refresh. Exceptions from the refresh are logged and
 * returned as error results.
 */
using System;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Visualization.Config;
using LogConfig = CALBEREL.Atlas.Visualization.Config.Log;

using CALBEREL.Atlas.Visualization.Config.ConfigGroup;
using CALBEREL.Atlas.Config.Base;
using System.ServiceModel;
using CALBEREL.Atlas.Telephony.Config;
using CALBEREL.Atlas.Visualization.Config.Telephony;

namespace CALBEREL.Atlas.Config
{
	class ActionExtendedSearchMobileControlUpdateCertStatus : ActionBase
	{

		#region ActionBase Members
		public override string ActionID
		{
			get { return "ExtendedSearch.ActionIdMobileControlUpdateCertStatus"; }
		}

		public override string DisplayName
		{
			get { return ""; }
		}

		public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
		{
			return BuildVisualActionInfo(a_objectType, new string[] { "ExtendedSearch.ObjectType" });
		}

		public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
		{
			// Side effect: fetching the parameter runs the status update.
			return Execute(a_containerID, a_objectID, null).Param;
		}

		public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
		{
			CFGExtendedSearchRefreshMobileCert param = a_param as CFGExtendedSearchRefreshMobileCert;
			try
			{
                // The call takes nothing from the parameter, so every Execute refreshes the same
                // way.
                ConfigVisTelephonyServices.UpdateCertStatus(null, null, true);
				ATVisualActionResultOk actionResult = new ATVisualActionResultOk();
                // No Param is set here, so GetParameter returns whatever the OK result holds by
                // default.
                return actionResult;
			}
			catch (ATSecurityException ex)
			{
				LogConfig.Generic.LOG_ERROR("ActionExtendedSearchGetMobilePBXList.Execute", ex);
				string li_strError = ex.GetExceptionMessage();
				ATVisualParamObjectError li_paramError = new ATVisualParamObjectError(li_strError);
				return new ATVisualActionResultError(li_paramError);
			}
			catch (Exception ex)
			{
				LogConfig.Generic.LOG_ERROR("ActionExtendedSearchGetMobilePBXList.Execute", ex);
				string li_strError = ex.Message;
				ATVisualParamObjectError li_paramError = new ATVisualParamObjectError(li_strError);
				return new ATVisualActionResultError(li_paramError);
			}
		}
		#endregion
	}
}
