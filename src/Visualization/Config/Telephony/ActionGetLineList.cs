/*
 * Serves paged, filtered line lists for a selection dialog. Execute builds the full result once
 * per client session: GetLines queries lines by the first matching filter, and
 * ConvertToVisualResources drops lines of hidden PBX types and attaches each line's call number
 * and PBX name. The set is stored in the shared paging service under a session key. Later calls
 * for the same session only re-sort and fetch a page. GetPageDatas turns that page into a DataSet
 * whose columns are named by localized captions, and ForceRefresh discards the cached set so it is
 * rebuilt.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;

using CALBEREL.Atlas;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Telephony.Config;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;


namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
    using Config = CALBEREL.Atlas.Config;
    [ATVisualActionTypeAttribute(ActionType = ATVisualActionTypes.VisualActionShow, ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.None)]
    internal class ActionGetLineList : ActionBase
    {
        /// <summary>
        /// Matches every non-digit, so an address filter such as "+12 (34) 5-6" becomes "123456".
        /// </summary>
        private static readonly System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"[^0-9]", System.Text.RegularExpressions.RegexOptions.Compiled);
        /// <summary>
        /// Localized captions are read once in the constructor and serve both as DataSet column
        /// names and as row keys, so CreateDataSet and GetPageDatas use the same names.
        /// </summary>
        private string resCallNumber;
        private string resName;
        private string resPBX;

        public ActionGetLineList()
            : base()
        {
            resCallNumber = Config.Base.ResX.Ids_SelDlgLineCallNumber;
            resName = Config.Base.ResX.Ids_SelDlgLineName;
            resPBX = Config.Base.ResX.Ids_SelDlgLinePBX;
        }

        public override string ActionID
        {
            get { return "Generic.ActionIdGetLineList"; }
        }

        public override string DisplayName
        {
            get { return string.Empty; }
        }

        private ATVisualTransportContainer ConvertToVisualResources(ArrayList lines, ATVisualPagingColumnSortingInfos pagingSortingCollection)
        {
            var atc = new ATVisualTransportContainer();
            var mobileControlConfigurationEnabled = ATConfigFile.MobileControlConfigurationEnabled;

            // All PBXs are loaded once and indexed by GUID so each line's PBX is found without a
            // query per line; Hashtable.Add throws on a duplicate GUID.
            IATTPBXManager pbxManager = ConfigVisTelephonyServices.GetTelephonyConfigManager().PBXManager;
            ArrayList pbxList = pbxManager.Query(ATTPBXQueryParam.PBX_ALL, string.Empty);
            Hashtable pbxHash = new Hashtable();

            foreach (ATTPBXObjectSerial pbx in pbxList)
            {
                pbxHash.Add(pbx.Guid, pbx);
            }

            foreach (ATTPBXLineObjectSerial line in lines)
            {
                var pbx = pbxHash[line.PBXGuid] as ATTPBXObjectSerial;

                // Because && binds tighter than ||, a line is kept if its PBX is unknown, or if
                // the PBX is not OktellIPTapi and is either not InterOpMXP or mobile control
                // configuration is enabled. For example, an InterOpMXP line is dropped while the
                // setting is off and kept once it is on, and an OktellIPTapi line is always
                // dropped.
                if (pbx == null || (pbx.PBXType != ATTPBXType.InterOpMXP || mobileControlConfigurationEnabled) && pbx.PBXType != ATTPBXType.OktellIPTapi)
                {
                    var r = new ATVisualResource(line.Name, string.Empty, ATGuid.EmptyGuid().ToString(),
                        line.Guid.ToString(), "Line.Object",
                        ActionManagerNOP.Instance, null);

                    // A line without a known PBX gets an empty PBX name; the console
                    // identification is read from the line's configuration string with an empty
                    // default.
                    r.ObjectData = new CFGLineData(line.LineAddress, pbx == null ? string.Empty : pbx.Name, false, string.Empty, line.GetVarConfigString("ConsoleIdentification", string.Empty));
                    atc.AddChildResource(r);
                }
            }

            return atc;
        }

        private DataSet CreateDataSet()
        {
            DataSet ds = new DataSet();
            DataTable t = ds.Tables.Add();

            t.Columns.Add(new DataColumn("Selected", Type.GetType("System.Boolean")));
            t.Columns.Add(new DataColumn("ObjectID", Type.GetType("System.String")));
            t.Columns.Add(new DataColumn("ParentID", Type.GetType("System.String")));
            t.Columns.Add(new DataColumn("ObjectType", Type.GetType("System.String")));
            t.Columns.Add(new DataColumn(resName, Type.GetType("System.String")));
            t.Columns.Add(new DataColumn(resCallNumber, Type.GetType("System.String")));
            t.Columns.Add(new DataColumn(resPBX, Type.GetType("System.String")));

            return ds;
        }

        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            try
            {
                var param = a_param as CFGResourceListRequestParm;

                if (param == null)
                {
                    return new ATVisualActionResultError(new ATVisualParamObjectError(Config.Base.ResX.Ids_ErrActionWrongObjectType));
                }

                // With no filters a placeholder filter is added; GetLines does not match its key
                // and falls back to all lines.
                if (param.ObjectFilter.Count.Equals(0))
                {
                    param.AddObjectFilter(new CFGResourceListRequestParm.FilterData("Filter.Line.None", string.Empty));
                }

                string pagingID = null;

                if (param.PagingInformation != null)
                {
                    // This key must match the one GetPageDatas builds; without paging information
                    // it stays null.
                    pagingID = "ActionGetLineList_" + param.PagingInformation.ClientSessionId;
                }

                if (param.ForceRefresh)
                {
                    // Dropping the cached set forces the else branch below to query and convert
                    // the lines again.
                    ATVisualResourcePagingService.Instance.Remove(pagingID);
                }

                int availablePages = 0;
                DataSet detailSet = null;

                if (ATVisualResourcePagingService.Instance.Contains(pagingID))
                {
                    // The cached set is re-sorted on each request, so a changed sort column
                    // applies without a new query.
                    ATVisualResourcePagingService.Instance.SortByAttributes(pagingID, param.PagingInformation);
                    detailSet = GetPageDatas(param.PagingInformation, param.Page, param.RemoveItemList, out availablePages);
                }
                else
                {
                    ATVisualTransportContainer list = ConvertToVisualResources(GetLines(param), param.PagingInformation == null ? null : param.PagingInformation.PagingSortingInfo);

                    ATVisualResourcePagingService.Instance.Add(pagingID, list);
                    ATVisualResourcePagingService.Instance.SortByAttributes(pagingID, param.PagingInformation);
                    detailSet = GetPageDatas(param.PagingInformation, param.Page, param.RemoveItemList, out availablePages);
                }

                // Wraps the page rows together with the page count that GetPageDatas returned
                // through its out parameter.
                return new CFGResourceListResult(new CFGResourceListResultParm(detailSet), availablePages);
            }
            catch(Exception e)
            {
                Config.LogConfig.Generic.LOG_ERROR("ActionGetLineList.Execute", e);
                return new ATVisualActionResultError(new ATVisualParamObjectError(e.Message));
            }
        }

        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            return new ATVisualActionInfo(ActionID, DisplayName);
        }

        private ArrayList GetLines(CFGResourceListRequestParm param)
        {
            // Without a PBX filter, the empty GUID is passed as the PBX ID to every query.
            var pid = param.ObjectFilter.ContainsKey("Filter.Line.PBX") ? ((CFGResourceListRequestParm.FilterData)param.ObjectFilter["Filter.Line.PBX"]).FilterValue : ATGuid.EmptyGuid().ToString();
            ArrayList list = null;
            IATTPBXLineManager lmgr = ConfigVisTelephonyServices.GetTelephonyConfigManager().PBXLineManager;

            // Only one filter is applied, checked in this order: full text, then line address,
            // then name; any others present are ignored.
            if (param.ObjectFilter.ContainsKey("Filter.Line.Fulltext"))
            {
                list = lmgr.QueryPBX(new ATGuid(pid), ATTPBXLineQueryParam.LINE_BY_FULLTEXT, ((CFGResourceListRequestParm.FilterData)param.ObjectFilter["Filter.Line.Fulltext"]).FilterValue);
            }
            else if (param.ObjectFilter.ContainsKey("Filter.Line.LineAddress"))
            {
                string phone = regex.Replace(((CFGResourceListRequestParm.FilterData)param.ObjectFilter["Filter.Line.LineAddress"]).FilterValue, string.Empty);

                list = lmgr.QueryPBX(new ATGuid(pid), ATTPBXLineQueryParam.LINE_BY_ADDRESS, phone);
            }
            else if (param.ObjectFilter.ContainsKey("Filter.Line.Name"))
            {
                string name = ((CFGResourceListRequestParm.FilterData)param.ObjectFilter["Filter.Line.Name"]).FilterValue.Trim();

                // A name that is empty after trimming asks for all lines instead of a name match.
                list = lmgr.QueryPBX(new ATGuid(pid), name.Length > 0 ? ATTPBXLineQueryParam.LINE_BY_NAME : ATTPBXLineQueryParam.LINES_ALL, name);
            }
            else
            {
                list = lmgr.QueryPBX(new ATGuid(pid), ATTPBXLineQueryParam.LINES_ALL, string.Empty);
            }

            return list;
        }

        private DataSet GetPageDatas(ATVisualPagingInformation pagingInformation, int page, StringCollection removeItemList, out int availablePages)
        {
            string pagingID = null;

            if (pagingInformation != null)
            {
                pagingID = "ActionGetLineList_" + pagingInformation.ClientSessionId;
            }

            availablePages = 0;
            DataSet detailSet = CreateDataSet();

            if (ATVisualResourcePagingService.Instance.Contains(pagingID))
            {
                // The indexer takes the page number, page size and removeItemList, and returns a
                // list that also carries AvailablePages.
                var list = ATVisualResourcePagingService.Instance[pagingID, page, pagingInformation.PageSize, removeItemList];

                availablePages = list.AvailablePages;

                foreach (IATVisualObject obj in list)
                {
                    DataRow row = detailSet.Tables[0].NewRow();

                    row["ObjectID"] = obj.ID;
                    row["ObjectType"] = "Line.Object";
                    row["ParentID"] = obj.ParentID;
                    row["Selected"] = false;
                    row[resName] = obj.Name;
                    // These casts rely on ConvertToVisualResources having set a CFGLineData on
                    // every resource.
                    row[resCallNumber] = ((CFGLineData)obj.ObjectData).CallNumber;
                    row[resPBX] = ((CFGLineData)obj.ObjectData).PBX;
                    detailSet.Tables[0].Rows.Add(row);
                }
            }

            return detailSet;
        }

        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            return null;
        }
    }
}
