/*
 * Serves a paged, searchable list of users, call-center queues, branches and configuration groups
 * for one client session. Execute reads the search text into the searchtext field, then either
 * reuses the list cached for the session key or builds a new one. To build it, FilterUserList
 * queries users, AddVisualUserResources turns users and matching groups into DataTable rows, and
 * ConvertToVisualResources packs those rows into a container that the paging service stores and
 * sorts. GetPageDatas then copies one page from that cached container back into a fresh table with
 * the same eight columns. Because searchtext is instance state, it must be set before the rows are
 * built.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Security;
using Base = CALBEREL.Atlas.Config.Base;

namespace CALBEREL.Atlas.Visualization.Config.User
{
    /// <summary>
    /// Read-level request action that builds the list on demand and answers each call with one
    /// page.
    /// </summary>
    [ATVisualActionTypeAttribute(ActionType = ATVisualActionTypes.TypeRequest, ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.ReadLevel)]
    internal class ActionGetUserGroupList : ActionBase
    {
        /// <summary>
        /// Search text with '*' stripped, set at the start of each Execute and read while rows are
        /// built; when it is empty, no user query is made.
        /// </summary>
        private string searchtext;

        public ActionGetUserGroupList() : base()
        {
            this.searchtext = string.Empty;
        }

        #region IATVisualAction Member
        public override string ActionID
        {
            get { return "Generic.ActionIdGetUserGroupList"; }
        }

        public override string DisplayName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Fills the first table of dataSet. When addConfigGroups is true, group rows come first
        /// and user rows after them. A row is skipped when its ObjectID already exists, so each
        /// object appears once.
        /// </summary>
        private void AddVisualUserResources(DataSet dataSet, ArrayList users, bool addConfigGroups)
        {
            List<CALBEREL.Atlas.Container.ATBranch> branches;
            List<CALBEREL.Atlas.Container.ATConfigGroup> configGroups;
            if (addConfigGroups)
            {
                branches = null;
                configGroups = null;
                // Loads every branch and config group; both lists are used below, branches only to
                // look up user counts for branch-type groups.
                Base.Branch.BranchManager.QueryAll(ref branches, ref configGroups, true);
                configGroups.ForEach((ATConfigGroup c) =>
                {
                    CALBEREL.Atlas.Container.ATBranch branch = null;
                    string path = Base.ConfigGroup.GetPath(c.ObjectGuid);

                    // Case-insensitive substring match on the full group path, so searchtext
                    // "sales" matches a path containing "Sales". An empty searchtext would match
                    // every path, since IndexOf returns 0 for an empty string.
                    if (!path.IndexOf(this.searchtext, StringComparison.InvariantCultureIgnoreCase).Equals(-1))
                    {
                        DataRow row = dataSet.Tables[0].NewRow();

                        row["Selected"] = false;
                        row["ObjectID"] = c.ObjectGuid.ToString();
                        // A group without a default group is shown as a branch whose parent is its
                        // own parent object; otherwise it hangs under its default group.
                        row["ObjectType"] = c.ConfigGroupDefault == null ? "Branch.ObjectType" : "ConfigGroup.ObjectType";
                        row["ParentID"] = c.ConfigGroupDefault == null ? c.ParentObjectGuid.ToString() : c.ConfigGroupDefault.ObjectGuid.ToString();
                        row["AccountLocked"] = false;
                        // The label carries a user count: the group's own count, or for a branch
                        // the count of the branch whose ObjectGuid equals GuidBranch, or 0 when no
                        // such branch is found.
                        row["Name"] = c.ConfigGroupDefault != null ? Base.ResX.Ids_FilterAllUsersFromConfigGroup(path, c.UserCount) : Base.ResX.Ids_FilterAllUsersFromBranch(path, (branch = branches.FirstOrDefault(b => b.ObjectGuid.Equals(c.GuidBranch))) == null ? 0 : branch.UserCount);
                        row["ConfigGroup"] = path;
                        row["Department"] = string.Empty;

                        dataSet.Tables[0].Rows.Add(row);

                    }
                }
                );

                // Adds the parent group of each found user even when that group's path did not
                // match the search, so user rows can sit under a parent that is in the list.
                // Parents that are not config groups get no row.
                users.Cast<ATUserSerial>().GroupBy(u => u.ParentObjectGuid).ForEach(g =>
                {
                    // Skips parents already added by the path match above.
                    if (dataSet.Tables[0].Select("ObjectID = '" + g.Key.ToString() + "'").Length == 0)
                    {
                        CALBEREL.Atlas.Container.ATBranch branch = null;
                        CALBEREL.Atlas.Container.ATConfigGroup configGroup = configGroups.FirstOrDefault(c => c.ObjectGuid.Equals(g.Key));
                        if (configGroup != null)
                        {
                            string path = Base.ConfigGroup.GetPath(configGroup.ObjectGuid);

                            DataRow row = dataSet.Tables[0].NewRow();

                            row["Selected"] = false;
                            row["ObjectID"] = configGroup.ObjectGuid.ToString();
                            row["ObjectType"] = configGroup.ConfigGroupDefault == null ? "Branch.ObjectType" : "ConfigGroup.ObjectType";
                            row["ParentID"] = configGroup.ConfigGroupDefault == null ? configGroup.ParentObjectGuid.ToString() : configGroup.ConfigGroupDefault.ObjectGuid.ToString();
                            row["AccountLocked"] = false;
                            row["Name"] = configGroup.ConfigGroupDefault != null ? Base.ResX.Ids_FilterAllUsersFromConfigGroup(path, configGroup.UserCount) : Base.ResX.Ids_FilterAllUsersFromBranch(path, (branch = branches.FirstOrDefault(b => b.ObjectGuid.Equals(configGroup.GuidBranch))) == null ? 0 : branch.UserCount);
                            row["ConfigGroup"] = path;
                            row["Department"] = string.Empty;

                            dataSet.Tables[0].Rows.Add(row);
                        }
                    }
                }
                );
            }

            // User rows are added last; the ObjectID check keeps a user out when a row with that
            // ID already exists.
            foreach (ATUserSerial user in users)
            {
                if (dataSet.Tables[0].Select("ObjectID = '" + user.ObjectGuid.ToString() + "'").Length == 0)
                {
                    DataRow row = dataSet.Tables[0].NewRow();

                    row["Selected"] = false;
                    row["ObjectID"] = user.ObjectGuid.ToString();
                    // Users flagged as call-center users are typed as queues; AccountLocked takes
                    // the user's Interlock value.
                    row["ObjectType"] = user.IsCallCenterUser ? "CallCenter.Queue.ObjectType" : "User.ObjectType";
                    row["ParentID"] = user.ParentObjectGuid.ToString();
                    row["AccountLocked"] = user.Interlock;
                    row["Name"] = Base.User.UserManager.UserGetName(user, true, false);
                    row["ConfigGroup"] = Base.User.UserManager.UserGetConfigGroupPath(user.ObjectGuid);
                    row["Department"] = user.Department;

                    dataSet.Tables[0].Rows.Add(row);
                }
            }
        }

        /// <summary>
        /// Wraps each table row in a visual resource, keeping the row order. The ObjectData copy
        /// holds ConfigGroup, Department and AccountLocked, which GetPageDatas later reads back.
        /// The casts need every column set, which all row builders in this class do.
        /// </summary>
        private ATVisualTransportContainer ConvertToVisualResources(DataSet dataSet, ATVisualPagingColumnSortingInfos visualPagingSortingCollection)
        {
            ATVisualTransportContainer container = new ATVisualTransportContainer();

            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                ATVisualResource visRes = new ATVisualResource((string)row["Name"],
                                                               string.Empty,
                                                               (string)row["ParentID"],
                                                               (string)row["ObjectID"],
                                                               (string)row["ObjectType"],
                                                               ActionManagerNOP.Instance);

                visRes.ObjectData = new CFGUserGroupData((string)row["ObjectType"],
                                                            (string)row["Name"],
                                                            (string)row["ConfigGroup"],
                                                            (string)row["Department"],
                                                            (bool)row["AccountLocked"]);

                container.AddChildResource(visRes);
            }

            return container;
        }

        /// <summary>
        /// Builds an empty DataSet with one table. Its eight column names and types must match the
        /// names written by AddVisualUserResources and GetPageDatas and read by
        /// ConvertToVisualResources.
        /// </summary>
        private DataSet CreateDataSet()
        {
            DataSet dataSet = new DataSet();

            DataTable table = dataSet.Tables.Add();
            table.Columns.Add(new DataColumn("Selected", System.Type.GetType("System.Boolean")));
            table.Columns.Add(new DataColumn("ObjectID", System.Type.GetType("System.String")));
            table.Columns.Add(new DataColumn("ParentID", System.Type.GetType("System.String")));
            table.Columns.Add(new DataColumn("ObjectType", System.Type.GetType("System.String")));
            table.Columns.Add(new DataColumn("AccountLocked", System.Type.GetType("System.Boolean")));
            table.Columns.Add(new DataColumn("Name", System.Type.GetType("System.String")));
            table.Columns.Add(new DataColumn("ConfigGroup", System.Type.GetType("System.String")));
            table.Columns.Add(new DataColumn("Department", System.Type.GetType("System.String")));

            return dataSet;
        }

        /// <summary>
        /// Returns one page of the list. The cache key is built from the client session ID, so each
        /// session keeps its own list; without paging information the key is null.
        /// </summary>
        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            try
            {
                CFGResourceListRequestParm parm = a_param as CFGResourceListRequestParm;
                string visualItemsId = null;
                DataSet dataSet = null;

                if (parm == null)
                {
                    return new ATVisualActionResultError(new ATVisualParamObjectError(Base.ResX.Ids_ErrActionWrongObjectType));
                }

                // Only the Searchtext filter is read. Wildcards are removed, so "*smith*" becomes
                // "smith" and is matched as a plain substring.
                if (parm.ObjectFilter.Count.Equals(0))
                {
                    // default 
                    this.searchtext = string.Empty;
                }
                else
                {
                    // search for users
                    this.searchtext = parm.ObjectFilter.ContainsKey("Searchtext") ? ((CFGResourceListRequestParm.FilterData)parm.ObjectFilter["Searchtext"]).FilterValue.Replace("*", string.Empty) : string.Empty;
                }

                if (parm.PagingInformation != null)
                {
                    visualItemsId = "ActionGetUserGroupList_" + parm.PagingInformation.ClientSessionId;
                }

                // Dropping the cached list makes the else branch below rebuild it with the current
                // search text; otherwise a cached list is served as it is and a new search text
                // has no effect.
                if (parm.ForceRefresh)
                {
                    ATVisualResourcePagingService.Instance.Remove(visualItemsId);
                }

                int availablePages = 0;

                if (ATVisualResourcePagingService.Instance.Contains(visualItemsId))
                {
                    ATVisualResourcePagingService.Instance.SortByAttributes(visualItemsId, parm.PagingInformation);
                    dataSet = GetPageDatas(parm.PagingInformation, parm.Page, parm.RemoveItemList, out availablePages);
                }
                else
                {
                    // Rows are only queried when users are requested; otherwise an empty table is
                    // cached, and later calls for the same session get that empty list until a
                    // refresh.
                    if (parm.ObjectTypes.ContainsKey("User.ObjectType"))
                    {
                        dataSet = FilterUserList(parm.ObjectTypes);
                    }
                    else
                    {
                        dataSet = this.CreateDataSet();
                    }
                    
                    // The new container is stored, sorted by the paging attributes and then read
                    // back through GetPageDatas, so a fresh list and a cached one are paged the
                    // same way.
                    ATVisualTransportContainer container = ConvertToVisualResources(dataSet, parm.PagingInformation == null ? null : parm.PagingInformation.PagingSortingInfo);
                    ATVisualResourcePagingService.Instance.Add(visualItemsId, container);
                    ATVisualResourcePagingService.Instance.SortByAttributes(visualItemsId, parm.PagingInformation);
                    dataSet = GetPageDatas(parm.PagingInformation, parm.Page, parm.RemoveItemList, out availablePages);
                }

                // availablePages comes from the cached container; it stays 0 when nothing was
                // found under the key.
                return new CFGResourceListResult(new CFGResourceListResultParm(dataSet), availablePages);
            }
            catch (ATSecurityException secEx)
            {
                // Security errors use their formatted message; any other exception is returned as
                // an error result with its Message instead of propagating.
                return new ATVisualActionResultError(new ATVisualParamObjectError(secEx.GetExceptionMessage()));
            }
            catch (Exception ex)
            {
                return new ATVisualActionResultError(new ATVisualParamObjectError(ex.Message));
            }
        }

        /// <summary>
        /// Returns an empty table when searchtext is empty. Call-center queues need the UMS include
        /// flag as well as AccessInfo, and config-group rows are only added when that type was
        /// requested.
        /// </summary>
        private DataSet FilterUserList(Hashtable types)
        {
            DataSet dataSet = this.CreateDataSet();

            if (searchtext.Length > 0)
            {
                ATUserIncludeFlag flag = ATUserIncludeFlag.AccessInfo;
                if (types.ContainsKey("CallCenter.Queue.ObjectType")){
                    flag |= ATUserIncludeFlag.UMS;
                }
                // The user query runs across all branches with the search text, including
                // config-group data and collapsed branches.
                AddVisualUserResources(dataSet, Base.User.UserManager.UserGetByBranches(null, this.searchtext, flag, includeConfigGroup: true, includeCollapsedBranches: true), types.ContainsKey("ConfigGroup.ObjectType"));
            }

            return dataSet;
        }

        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, Object a_objectInfo)
        {
            return new ATVisualActionInfo(ActionID, DisplayName);
        }

        /// <summary>
        /// Rebuilds a table from one page of the cached container. The indexer takes the page, the
        /// page size and the IDs to remove, and the returned container reports how many pages
        /// exist. PageSize is read from pagingInformation only once the key is found.
        /// </summary>
        private DataSet GetPageDatas(ATVisualPagingInformation pagingInformation, int page, StringCollection removeItemList, out int availablePages)
        {
            string visualItemsId = null;
            if (pagingInformation != null)
            {
                visualItemsId = "ActionGetUserGroupList_" + pagingInformation.ClientSessionId;
            }

            availablePages = 0;
            DataSet dataSet = this.CreateDataSet();

            if (ATVisualResourcePagingService.Instance.Contains(visualItemsId))
            {
                ATVisualTransportContainer container = ATVisualResourcePagingService.Instance[visualItemsId, page, pagingInformation.PageSize, removeItemList];

                availablePages = container.AvailablePages;

                foreach (IATVisualObject objectRes in container)
                {
                    DataRow row = dataSet.Tables[0].NewRow();

                    // Selected is always reset to false; the other values come from the resource
                    // and its CFGUserGroupData, which ConvertToVisualResources set.
                    row["Selected"] = false;
                    row["ObjectID"] = objectRes.ID;
                    row["ObjectType"] = objectRes.ObjectType;
                    row["ParentID"] = objectRes.ParentID;
                    row["AccountLocked"] = ((CFGUserGroupData)objectRes.ObjectData).AccountLocked;
                    row["Name"] = objectRes.Name;
                    row["ConfigGroup"] = ((CFGUserGroupData)objectRes.ObjectData).ConfigGroup;
                    row["Department"] = ((CFGUserGroupData)objectRes.ObjectData).Department;

                    dataSet.Tables[0].Rows.Add(row);
                }
            }

            return dataSet;
        }
   

        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            // nicht benötigt 
            return null;
        }
        #endregion
    }
}
