/*
 * Shared helpers that move data between a stored EmployeeGroup and the CFGStatsGroup edited by the
 * client. InitParamFromEmployeeGroup copies name, description and id, and builds two member
 * tables, TeamLeaders and Employees, through CreateGroupDataSet. CreateGroupDataSet looks up the
 * member users by guid and adds one row per user. InitEmployeeGroupFromParam goes the other way,
 * turning the ObjectID of each table's rows back into guid collections.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;

using CALBEREL.Atlas;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Data;
using CALBEREL.Atlas.Stats;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.ExtensionMethods.Data;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Visualization;

namespace CALBEREL.Atlas.Visualization.Config.Stats
{
    internal abstract class ActionStatsGroupBase : ATVisualAction
    {
        #region Methods

        /// <summary>
        /// Returns a data set with one table named after the group. The table always has all
        /// columns, and rows start with Selected set to false.
        /// </summary>
        protected DataSet CreateGroupDataSet(string name, ATGuidCollection members)
        {
            // Create Dataset
            DataSet ds = new DataSet();

            // Create Table
            DataTable dt = new DataTable(name);
            ds.Tables.Add(dt);

            // Define Columns
            dt.Columns.Add(new DataColumn("Selected", typeof(bool)));
            dt.Columns.Add(new DataColumn("ObjectID", typeof(string)));
            dt.Columns.Add(new DataColumn("ParentID", typeof(string)));
            dt.Columns.Add(new DataColumn("ObjectType", typeof(string)));
            // The column named * holds the user's Interlock value.
            dt.Columns.Add(new DataColumn("*", typeof(Boolean)));
            dt.Columns.Add(new DataColumn(ResX.Ids_StatsGroupColumnName, typeof(string)));
            dt.Columns.Add(new DataColumn(ResX.Ids_StatsGroupColumnConfigGroup, typeof(string)));
            dt.Columns.Add(new DataColumn(ResX.Ids_StatsGroupColumnDepartment, typeof(string)));

            // Inhalte füllen
            IATUserManager um = CALBEREL.Atlas.Config.Base.User.UserManager;

            // All members are fetched in one call; if it returns null or an empty list, the table
            // stays empty but keeps its columns.
            ArrayList userList = um.UserGetByUserGuids(new ArrayList(members.Cast<ATGuid>().ToArray()));

            if (userList != null && userList.Count > 0)
            {
                foreach (ATUserSerial user in userList)
                {
                    DataRow dr = dt.NewRow();

                    dr["Selected"] = false;
                    dr["ObjectID"] = user.ObjectGuid;
                    dr["ParentID"] = user.ParentObjectGuid;
                    dr["ObjectType"] = "User.ObjectType";
                    dr["*"] = user.Interlock;
                    // Example: last name A, first name B, account c gives "A, B (c)". Without a
                    // first name the result is "A (c)", and with no names at all Trim leaves
                    // "(c)".
                    dr[ResX.Ids_StatsGroupColumnName]
                            = ((string.IsNullOrWhiteSpace(user.LastName) ? string.Empty : user.LastName)
                               + (string.IsNullOrWhiteSpace(user.FirstName) ? string.Empty : ", " + user.FirstName)
                              + " (" + user.AccountName + ")").Trim();
                    // The config group path is fetched per user, one extra manager call per row.
                    dr[ResX.Ids_StatsGroupColumnConfigGroup] = CALBEREL.Atlas.Config.Base.User.UserManager.UserGetConfigGroupPath(user.ObjectGuid);
                    dr[ResX.Ids_StatsGroupColumnDepartment] = user.Department;

                    dt.Rows.Add(dr);
                }
            }

            // AcceptChanges marks all filled rows as unchanged, so only later edits by the client
            // show up in the row states.
            ds.AcceptChanges();

            return ds;
        }

        protected void InitParamFromEmployeeGroup(EmployeeGroup employeeGroup, CFGStatsGroup param)
        {
            // Config group Base Settings
            param.Description = employeeGroup.Description;
            param.Name = employeeGroup.Name;
            param.Id = employeeGroup.Guid.ToString();

            // The group ids TeamLeaders and Employees must match the ids
            // InitEmployeeGroupFromParam searches for.
            param.Groups.Add(new CFGStatsGroupGroup("TeamLeaders",
                                                    ResX.Ids_StatsGroupTeamLeader_Title,
                                                    ResX.Ids_StatsGroupTeamLeader_Description,
                                                    CreateGroupDataSet("TeamLeaders", employeeGroup.TeamLeaders)));

            param.Groups.Add(new CFGStatsGroupGroup("Employees",
                                                    ResX.Ids_StatsGroupEmployees_Title,
                                                    ResX.Ids_StatsGroupEmployees_Description,
                                                    CreateGroupDataSet("Employees", employeeGroup.Employees)));

            param.SetParameterInfo(new ATVisualParameterInfo("Description", ResX.Ids_Description, false, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo("Name", ResX.Ids_Name, true, string.Empty));
        }

        protected void InitEmployeeGroupFromParam(EmployeeGroup employeeGroup, CFGStatsGroup param)
        {
            employeeGroup.Description = param.Description;
            // FirstOrDefault yields null if no group has this id, so both groups must be present,
            // as InitParamFromEmployeeGroup provides. Only the first table is read, its rows are
            // filtered with Undeleted, and ObjectID must hold a string.
            employeeGroup.Employees = new ATGuidCollection(param.Groups.FirstOrDefault(g => g.Id.Equals("Employees"))
                                                                 .Members.Tables[0].Rows.Undeleted()
                                                                 .Select(r => (string)r["ObjectID"]).ToArray());
            employeeGroup.Name = param.Name;
            employeeGroup.TeamLeaders = new ATGuidCollection(param.Groups.FirstOrDefault(g => g.Id.Equals("TeamLeaders"))
                                                                   .Members.Tables[0].Rows.Undeleted()
                                                                   .Select(r => (string)r["ObjectID"]).ToArray());
        }
        #endregion
    }
}
