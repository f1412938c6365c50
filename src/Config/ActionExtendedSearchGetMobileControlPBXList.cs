/*
 * Supplies the mobile PBX list for the extended search together with a table of certificate
 * states. Execute reuses the caller's CFGExtendedSearchMobilePBXList or creates one when none is
 * given, fills MobilePBXTable from ConfigVisTelephonyServices and CertStateTable from
 * GetCertStateTable, and returns it in an OK result. GetParameter runs Execute with null, so
 * fetching the parameter also loads the list. Exceptions are logged and returned as error results.
 */
using System;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Visualization.Config;
using LogConfig = CALBEREL.Atlas.Visualization.Config.Log;

using CALBEREL.Atlas.Visualization.Config.ConfigGroup;
using System.Collections;
using CALBEREL.Atlas.Config.Base;
using System.ServiceModel;
using CALBEREL.Atlas.Telephony.Config;
using CALBEREL.Atlas.Visualization.Config.Telephony;

namespace CALBEREL.Atlas.Config
{
	class ActionExtendedSearchGetMobileControlPBXList : ActionBase
	{

		#region ActionBase Members
		public override string ActionID
		{
			get { return "ExtendedSearch.ActionIdGetMobileControlPBXList"; }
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
			// With a null parameter Execute creates a new object, so this returns a freshly loaded
			// list.
			return Execute(a_containerID, a_objectID, null).Param;
		}

		public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
		{
			// The as cast yields null both for a null a_param and for a parameter of another type.
			CFGExtendedSearchMobilePBXList param = a_param as CFGExtendedSearchMobilePBXList;
			try
			{
				// The test is on a_param, not param: a non-null a_param of another type leaves
				// param null, so the next assignment throws NullReferenceException and the general
				// catch turns it into an error result.
				if (a_param == null)
				{
					param = new CFGExtendedSearchMobilePBXList();
				}

				param.MobilePBXTable = ConfigVisTelephonyServices.GetMobilePBXList(true);
                // The state table is rebuilt on every call, so its entries follow the current
                // localized resources.
                param.CertStateTable = GetCertStateTable();

				ATVisualActionResultOk actionResult = new ATVisualActionResultOk();
				actionResult.Param = param;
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

        #region Private Methods

        /// <summary>
        /// Maps the integer value of each ATTMXPCertState used here to its localized text, plus a
        /// key of -1 for an entry meaning all states. Hashtable.Add throws ArgumentException on a
        /// duplicate key, so if any of these enum values equalled -1 or another listed value the
        /// method would throw. A Hashtable does not keep insertion order, so the order of the Add
        /// calls does not fix any display order.
        /// </summary>
        private Hashtable GetCertStateTable()
        {
            Hashtable li_Table = new Hashtable();


            li_Table.Add((int)ATTMXPCertState.NotFetched, ExtendedSearchHelper.GetLocalizedMXPCertStateString(ATTMXPCertState.NotFetched));
            // The text is the resource string wrapped in angle brackets, built as "<" + text +
            // ">".
            li_Table.Add(-1, "<" + CALBEREL.Atlas.Config.Base.ResX.Ids_ExtendedSearch_MXPCertState_All + ">");
            li_Table.Add((int)ATTMXPCertState.Fetched, ExtendedSearchHelper.GetLocalizedMXPCertStateString(ATTMXPCertState.Fetched));
            li_Table.Add((int)ATTMXPCertState.None, ExtendedSearchHelper.GetLocalizedMXPCertStateString(ATTMXPCertState.None));
            li_Table.Add((int)ATTMXPCertState.Error, ExtendedSearchHelper.GetLocalizedMXPCertStateString(ATTMXPCertState.Error));
            li_Table.Add((int)ATTMXPCertState.Unknown, ExtendedSearchHelper.GetLocalizedMXPCertStateString(ATTMXPCertState.Unknown));


            return li_Table;
        }

        #endregion
    }
}
