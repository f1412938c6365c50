/*
 * Runs an extended search. Execute requires a CFGExtendedSearch parameter, passes it by ref to
 * ExtendedSearchSearching.Search, and returns the object left in the variable afterwards inside an
 * OK result. GetParameter returns a new blank CFGExtendedSearch without searching, so callers fill
 * in criteria before calling Execute. A null or wrong-typed parameter gets an error result with a
 * localized wrong-object-type message before any search, and exceptions during the search are
 * logged and returned as errors.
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

namespace CALBEREL.Atlas.Config
{
	class ActionExtendedSearchSearch : ActionBase
	{
		#region ActionBase Members
		public override string ActionID
		{
			get { return "ExtendedSearch.ActionIdSearch"; }
		}

		public override string DisplayName
		{
			get { return ""; }
		}

		public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
		{
			return BuildVisualActionInfo(a_objectType, new string[] {"ExtendedSearch.ObjectType"});
		}

		public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
		{
			// A blank object only; no search is run here.
			return new CFGExtendedSearch();
		}

		public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
		{
			CFGExtendedSearch li_param = a_param as CFGExtendedSearch;
			// Covers both a null a_param and one of another type; this check sits outside the try
			// block because it cannot throw.
			if (li_param == null)
			{
				ATVisualParamObjectError li_paramError = new ATVisualParamObjectError(CALBEREL.Atlas.Config.Base.ResX.Ids_ErrActionWrongObjectType);
				return new ATVisualActionResultError(li_paramError);
			}

			try
			{
				// Search gets the variable by ref and may replace it, so the result below wraps
				// whatever the variable holds after the call.
				ExtendedSearchSearching.Search(ref li_param);
				return new ATVisualActionResultOk(li_param);
			}
			catch (ATSecurityException ex)
			{
				LogConfig.Generic.LOG_ERROR("ActionExtendedSearchSearch.Execute", ex);
				string li_strError = ex.GetExceptionMessage();
				ATVisualParamObjectError li_paramError = new ATVisualParamObjectError(li_strError);
				return new ATVisualActionResultError(li_paramError);
			}
			catch (Exception ex)
			{
				LogConfig.Generic.LOG_ERROR("ActionExtendedSearchSearch.Execute", ex);
				string li_strError = ex.Message;
				ATVisualParamObjectError li_paramError = new ATVisualParamObjectError(li_strError);
				return new ATVisualActionResultError(li_paramError);
			}
		}
		#endregion
	}
}
