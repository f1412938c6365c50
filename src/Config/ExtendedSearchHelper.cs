/*
 * Builds the DataSets behind the extended search tree and also supplies the user lookups that feed
 * them. Users come from UserManager in one of three ways: by search text within the
 * administrator's branches, as all users, or by a list of guids. GetUsers(string) also collects
 * the users attached to PBX lines that match the text. GetLineStateOfAllUsers produces a Hashtable
 * keyed by user guid, and each value is a Hashtable that maps CFGVirtualLineParm to
 * CFGTelLineStateInfo. CreateDataSetFromList or CreateMXPDataSetFromList then takes that map
 * together with the users and fills one row per user or per certificate. Line cells and team desk
 * group cells are flat strings whose fields are separated by SplitString.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Telephony.Config;
using CALBEREL.Atlas.Telephony.Config.MXP;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using CALBEREL.Atlas.Visualization.Config.Telephony;

namespace CALBEREL.Atlas.Config
{
	/// <summary>
	/// Helper to create a dataset wich will be the datasource for the TreeView
	/// </summary>
	internal static class ExtendedSearchHelper
	{
		/// <summary>
		/// Separator used inside the line and team desk group cells; every entry ends with it. For
		/// example, groups "A" and "B" become "A!;!B!;!", so splitting that string yields a
		/// trailing empty element.
		/// </summary>
		private const string SplitString = "!;!";

		/// <summary>
		/// Get All users for a SearchText of the Administrator
		/// </summary>
		/// <param name="a_param"></param>
		/// <returns></returns>
		internal static ArrayList GetUsers(CFGExtendedSearch a_param)
		{
			// The search is limited to the branches of the current administrator, and the config
			// group is included in each result.
			ArrayList users = Base.User.UserManager.UserGetByBranches(Administrator.CurrentAdministrator.ListBranches, a_param.Searchtext, User.ATUserIncludeFlag.ATUserIncludeFlagConfigGroup, true, true);
			return users;
		}

		/// <summary>
		/// The flag is handed unchanged to UserGetAll; the default None passes no flag.
		/// </summary>
		internal static ArrayList GetUsers(User.ATUserIncludeFlag a_userExcludeFlag=User.ATUserIncludeFlag.None)
		{
			ArrayList users = Base.User.UserManager.UserGetAll(a_userExcludeFlag);
			return users;
		}

		internal static ArrayList GetUsers(ICollection a_userList)
		{
			// The collection is copied into a new ArrayList because UserGetByUserGuids takes an
			// ArrayList.
			ArrayList users = Base.User.UserManager.UserGetByUserGuids(new ArrayList(a_userList));
			return users;
		}

		/// <summary>
		/// Unlike GetUsers(CFGExtendedSearch), this passes null for the branches and returns
		/// lightweight hits instead of serials. Each hit costs one extra UserGetConfigGroupPath
		/// call.
		/// </summary>
		internal static List<CFGExtendedSearchUsersSearchHit> GetUsersUsersSearch(CFGExtendedSearch a_param)
		{
			ArrayList users = Base.User.UserManager.UserGetByBranches(null, a_param.Searchtext, User.ATUserIncludeFlag.ATUserIncludeFlagConfigGroup, true, true);
			List<CFGExtendedSearchUsersSearchHit> retval = new List<CFGExtendedSearchUsersSearchHit>();
			foreach (User.ATUserSerial aUser in users)
			{
				retval.Add(new CFGExtendedSearchUsersSearchHit(aUser.FirstName, aUser.ObjectGuid.ToString(), aUser.LastName,
								Base.User.UserManager.UserGetConfigGroupPath(aUser.ObjectGuid)));
			}
			return retval;
		}

		/// <summary>
		/// Convert a ArrayList of User.ATUserSerial to a Dictionary
		/// with the ATGuid of the user as Key
		/// </summary>
		/// <param name="a_userlist"></param>
		/// <returns></returns>
		internal static Dictionary<ATGuid, User.ATUserSerial> ConvertUserListToDictionary(ArrayList a_userlist)
		{
			Dictionary<ATGuid, User.ATUserSerial> retval = new Dictionary<ATGuid, User.ATUserSerial>();
			foreach (User.ATUserSerial aSerial in a_userlist)
			{
				// Dictionary.Add throws on a duplicate guid, and the foreach throws if an element
				// is not a User.ATUserSerial.
				retval.Add(aSerial.ObjectGuid, aSerial);
			}
			return retval;
		}

		/// <summary>
		/// Gets the Icon of a user if he is locked or not.
		/// </summary>
		/// <param name="a_user">The user.</param>
		/// <returns></returns>
		private static string GetImageUrlUser(User.ATUserSerial a_user)
		{
			// An unlocked user gets the plain icon. A locked user gets the locked icon, with the
			// localized interlock text as its alt text.
			if (a_user.Interlock == false)
			{
				return @"<img src=""graphics/user.gif"" alt="""" border=""0"" />";
			}
			return @"<img src=""graphics/useraccountlocked.gif"" alt=""" + ResX.Ids_Interlock + @""" border=""0"" />"; //NBRESX
		}

		/// <summary>
		/// Gets the Icon for the state of a line.
		/// </summary>
		/// <param name="a_linestate"></param>
		/// <returns></returns>
		private static string GetImageUrlLineState(CFGTelLineStateInfo a_linestate)
		{
			// The tag is built in three parts: the src prefix, a file name chosen from the state,
			// and the closing attributes added after the switch.
			string retval = @"<img src=""graphics/";
			switch (a_linestate.State)
			{

				case CFGTelLineStateInfo.PBXLineState.LineDisabled:
					retval += @"linedisabled.png"; //NBRESX
					break;
				case CFGTelLineStateInfo.PBXLineState.LineDisabledPBX:
					retval += @"linedisabled_pbx.png";//NBRESX
					break;
				case CFGTelLineStateInfo.PBXLineState.LineOpen:
					retval += @"lineopen.png";//NBRESX
					break;
				case CFGTelLineStateInfo.PBXLineState.LineOpenRestrictions:
					retval += @"lineopenrestrictions.png";//NBRESX
					break;
				case CFGTelLineStateInfo.PBXLineState.LineClosed:
					retval += @"lineclosed.png";//NBRESX
					break;
				case CFGTelLineStateInfo.PBXLineState.LineOutOfService:
					retval += @"lineoutofservice.png";//NBRESX
					break;
				case CFGTelLineStateInfo.PBXLineState.LineError:
					retval += @"lineerror.png";//NBRESX
					break;
				case CFGTelLineStateInfo.PBXLineState.LineErrorOutOfService:
					retval += @"lineerroroutofservice.png";//NBRESX
					break;
				// Any state without its own case, including enum values added later, falls back to
				// the unknown icon.
				default:
					retval += @"lineunknown.png";//NBRESX
					break;
			}
			retval += @""" align=""absmiddle"">";//NBRESX
			return retval;
		}

		/// <summary>
		/// Create a DataSet from a list of users
		/// </summary>
		/// <param name="a_userList">A list of User.ATUserSerial</param>
		/// <param name="a_lineList">A Hashtable of lines for a user</param>
		/// <returns>A DataSet which can be bound to a TreeView</returns>
		internal static DataSet CreateDataSetFromList(ArrayList a_userList, Hashtable a_lineList)
		{
			DataSet retvalSet = CreateEmptyDataSet();
			DataTable retvalTable = retvalSet.Tables[0];
			// These two buffers are scratch space shared by every row; GetLinesAsHtml clears both
			// before it uses them and returns its result as a new string.
			SortedList<int, string> a_templist = new SortedList<int, string>();
			StringBuilder a_temp = new StringBuilder();
			if (a_userList != null)
			{
				foreach (User.ATUserSerial aUser in a_userList)
				{
					// Internal users are skipped, so the table can have fewer rows than a_userList
					// has entries.
					if (aUser.InternalUser == false)
					{
						Hashtable aLines = null;
						// a_lineList must be non-null as soon as one non-internal user exists. A
						// user missing from it keeps aLines null, and GetLinesAsHtml then fails
						// inside its own try, logs the failure and returns an empty cell.
						if (a_lineList.ContainsKey(aUser.ObjectGuid))
						{
							aLines = a_lineList[aUser.ObjectGuid] as Hashtable;
						}
						DataRow aNewRow = retvalTable.NewRow();
						aNewRow["Selected"] = false;
						aNewRow["ObjectID"] = aUser.ObjectGuid;
						aNewRow["ParentID"] = aUser.ParentObjectGuid;
						aNewRow["ObjectType"] = "User.ObjectType";
						// Column 4 is the icon column. It is addressed by position because its
						// header is the icon markup itself, as set in CreateEmptyDataSet.
						aNewRow[4] = GetImageUrlUser(aUser);
						// Every name lookup and config group lookup below is a separate
						// UserManager call for each row.
						aNewRow[ResX.Ids_ExtendedSearchColName] = Base.User.UserManager.UserGetName(aUser.ObjectGuid, true, false);
						aNewRow[ResX.Ids_ExtendedSearchColLines] = GetLinesAsHtml(aLines, a_temp, a_templist);

						aNewRow[ResX.Ids_ExtendedSearchColFax] = aUser.FaxNumber;
						aNewRow[ResX.Ids_ExtendedSearchColEMail] = aUser.Email;
						aNewRow[ResX.Ids_ExtendedSearchColConfigGroup] = Base.User.UserManager.UserGetConfigGroupPath(aUser.ObjectGuid);
						// Team desk groups arrive as one string of container names separated by
						// SplitString.
						aNewRow[ResX.Ids_ExtendedSearchColTeamDeskGroups] = GetTeamDeskGroupsOfUser(aUser.ObjectGuid);

						retvalTable.Rows.Add(aNewRow);
					}
				}
			}
			return retvalSet;
		}

		/// <summary>
		/// Produces one row per certificate, not per user, so a user who owns several certificates
		/// appears once for each of them. If any of the three inputs is null, the empty table is
		/// returned.
		/// </summary>
		internal static DataSet CreateMXPDataSetFromList(List<TMXPCertItem> a_certList, Dictionary<ATGuid, User.ATUserSerial> a_usertable, Hashtable a_lineList)
		{
			DataSet retvalSet = CreateMXPCertEmptyDataSet();
			DataTable retvalTable = retvalSet.Tables[0];
			StringBuilder a_temp = new StringBuilder();
			SortedList<int, string> a_templist = new SortedList<int, string>();
			if (a_usertable != null && a_certList != null && a_lineList != null)
			{
				foreach (TMXPCertItem cert in a_certList)
				{
					// The per-certificate try makes sure a failing row is logged and skipped while
					// the remaining certificates are still processed.
					try
					{

						User.ATUserSerial aUser = null;
						if (a_usertable.ContainsKey(cert.ATUser))
						{
							aUser = a_usertable[cert.ATUser];
						}
						Hashtable aLines = null;
						if (a_lineList.ContainsKey(cert.ATUser))
						{
							aLines = a_lineList[cert.ATUser] as Hashtable;
							// Only the user's lines whose type is MXPLine reach the mobile line
							// column.
							aLines = GetMobileLines(aLines);
						}
						DataRow aNewRow = retvalTable.NewRow();
						aNewRow["Selected"] = false;
						aNewRow["ObjectID"] = cert.ATUser;
						// A certificate whose user is missing from a_usertable still gets a row,
						// with an empty parent, icon, name and e-mail.
						aNewRow["ParentID"] = (aUser != null) ? aUser.ParentObjectGuid.ToString() : string.Empty;
						aNewRow["ObjectType"] = "User.ObjectType";
						aNewRow[4] = (aUser != null) ? GetImageUrlUser(aUser) : string.Empty;
						if (aUser != null)
						{
							aNewRow[ResX.Ids_ExtendedSearchColName] = Base.User.UserManager.UserGetName(aUser.ObjectGuid, true, false);
							aNewRow[ResX.Ids_ExtendedSearchColEMail] = aUser.Email;
						}
						else
						{
							aNewRow[ResX.Ids_ExtendedSearchColName] = string.Empty;
							aNewRow[ResX.Ids_ExtendedSearchColEMail] = string.Empty;
						}

						// A user without an entry in a_lineList leaves aLines null, which results
						// in an empty mobile line cell.
						aNewRow[ResX.Ids_ExtendedSearchColMobileLine] = GetLinesAsHtml(aLines, a_temp, a_templist);
						aNewRow[ResX.Ids_ExtendedSearchColMXPState] = GetLocalizedMXPCertStateString(cert.ATState);
						// The expiry date is formatted as a short date in the current culture.
						aNewRow[ResX.Ids_ExtendedSearchColMXPExpireDate] = cert.ATTANExpired.ToShortDateString();
						aNewRow[ResX.Ids_ExtendedSearchColTAN] = cert.TAN;
						// ObjectID holds the owning user's guid, and CertObjectID holds the
						// certificate's own guid.
						aNewRow["CertObjectID"] = cert.ATGuid;
						retvalTable.Rows.Add(aNewRow);
					}
					catch (Exception ex)
					{
						LogConfig.Generic.LOG_WARNING("ExtendedSearch.CreateMXPDataSetFromList", ex);
					}
				}
			}
			return retvalSet;
		}

		/// <summary>
		/// Creates the empty DataSet.
		/// </summary>
		/// <returns>An empty DataSet with the columns needed for the control</returns>
		internal static DataSet CreateEmptyDataSet()
		{
			// The column order matters because rows write column 4 by index. The remaining columns
			// are named by localized ResX strings, which must stay distinct from each other and
			// from the fixed names.
			DataSet retval = new DataSet();

			DataTable table = new DataTable();

			retval.Tables.Add(table);

			table.Columns.Add(new DataColumn("Selected", System.Type.GetType("System.Boolean")));
			table.Columns.Add(new DataColumn("ObjectID", System.Type.GetType("System.String")));
			table.Columns.Add(new DataColumn("ParentID", System.Type.GetType("System.String")));
			table.Columns.Add(new DataColumn("ObjectType", System.Type.GetType("System.String")));
			// This header is HTML markup, so the tree shows the user icon as the heading of the
			// icon column.
			table.Columns.Add(new DataColumn(@"<img src=""graphics/user.gif"" alt="""" border=""0"" />", typeof(string)));
			table.Columns.Add(new DataColumn(ResX.Ids_ExtendedSearchColName, System.Type.GetType("System.String")));
			table.Columns.Add(new DataColumn(ResX.Ids_ExtendedSearchColLines, System.Type.GetType("System.String")));
			table.Columns.Add(new DataColumn(ResX.Ids_ExtendedSearchColFax, System.Type.GetType("System.String")));
			table.Columns.Add(new DataColumn(ResX.Ids_ExtendedSearchColConfigGroup, System.Type.GetType("System.String")));
			table.Columns.Add(new DataColumn(ResX.Ids_ExtendedSearchColTeamDeskGroups, System.Type.GetType("System.String")));
			table.Columns.Add(new DataColumn(ResX.Ids_ExtendedSearchColEMail, System.Type.GetType("System.String")));

			return retval;
		}


		/// <summary>
		/// Uses the same first six columns as CreateEmptyDataSet, so index 4 is again the icon
		/// column. After them come the mobile line, e-mail, MXP state, expiry date, TAN and
		/// certificate guid columns.
		/// </summary>
		internal static DataSet CreateMXPCertEmptyDataSet()
		{
			DataSet retval = new DataSet();

			DataTable table = new DataTable();

			retval.Tables.Add(table);

			table.Columns.Add(new DataColumn("Selected", System.Type.GetType("System.Boolean")));
			table.Columns.Add(new DataColumn("ObjectID", System.Type.GetType("System.String")));
			table.Columns.Add(new DataColumn("ParentID", System.Type.GetType("System.String")));
			table.Columns.Add(new DataColumn("ObjectType", System.Type.GetType("System.String")));
			table.Columns.Add(new DataColumn(@"<img src=""graphics/user.gif"" alt="""" border=""0"" />", typeof(string)));
			table.Columns.Add(new DataColumn(ResX.Ids_ExtendedSearchColName, System.Type.GetType("System.String")));
			table.Columns.Add(new DataColumn(ResX.Ids_ExtendedSearchColMobileLine, System.Type.GetType("System.String")));
			table.Columns.Add(new DataColumn(ResX.Ids_ExtendedSearchColEMail, System.Type.GetType("System.String")));
			table.Columns.Add(new DataColumn(ResX.Ids_ExtendedSearchColMXPState, System.Type.GetType("System.String")));
			table.Columns.Add(new DataColumn(ResX.Ids_ExtendedSearchColMXPExpireDate, System.Type.GetType("System.String")));
			table.Columns.Add(new DataColumn(ResX.Ids_ExtendedSearchColTAN, System.Type.GetType("System.String")));
			table.Columns.Add(new DataColumn("CertObjectID", System.Type.GetType("System.String")));
			return retval;
		}

		/// <summary>
		/// Gets the line state of all users. (virtual lines mit RealLineGuid)
		/// </summary>
		/// <param name="a_users">The users.</param>
		/// <returns></returns>
		internal static Hashtable GetLineStateOfAllUsers(ArrayList a_users)
		{
			// Maps each user's guid to a Hashtable of line states. On failure the user gets an
			// empty Hashtable, which later shows as no lines.
			Hashtable retval = new Hashtable();
			foreach (User.ATUserSerial aUser in a_users)
			{
				try
				{
					// GetLinesOfUser logs and rethrows its errors, so they end up in the catch
					// below.
					ICollection cLines = GetLinesOfUser(aUser);

					Hashtable lineState = ConfigVisTelephonyServices.GetLineState(cLines);
					retval.Add(aUser.ObjectGuid, lineState);
				}
				catch (Exception ex)
				{
					LogConfig.Generic.LOG_DEBUG("ExtendedSearch.GetLineStateOfAllUsers", "Could not get LineState of User: "
						+ aUser.LastName + " " + ex.Message);
					// if getting the state of the lines fails then we fail silently
					retval.Add(aUser.ObjectGuid, new Hashtable());
				}
			}
			return retval;
		}

		/// <summary>
		/// Gets the users by a given Line name
		/// </summary>
		/// <param name="a_searchtext">name of a line. query linename exact =aSearchtext*</param>
		/// <returns></returns>
		public static ArrayList GetUsers(string a_searchtext)
		{
			// Merges two sources, deduplicated by user guid. The first is users found through the
			// usage of PBX lines matching the text; the second is users found by the text search.
			// When a guid appears in both, the line-usage entry is kept because it is added first.
			ArrayList retval = null;
			Hashtable users = new Hashtable();
			try
			{
				// #23618 erstmal tel line Objekte holen über ->PBXLineManager.Query(ATTPBXLineQueryParam.ExactOrAny, aSearchtext);
				IATTPBXLineManager pbx = ConfigVisTelephonyServices.GetTelephonyConfigManager().PBXLineManager;
				User.IATUserManager userManager = Base.User.UserManager;

				try
				{
					// A failing line query is treated as finding no lines, so the user text search
					// below still runs.
					retval = pbx.Query(ATTPBXLineQueryParam.ExactOrAny, a_searchtext);


				}
				catch (Exception ex)
				{
					// exim: no PBXLines found. 
					LogConfig.Generic.LOG_WARNING("ExtendedSearch.GetUsersByLineName", ex);
					retval = new ArrayList();
				}
				// dann Useres suchen über 
				foreach (ATTPBXLineObjectSerial lineObjectSerial in retval)
				{
					// GetLineUsage returns an empty list on error, so a line whose usage cannot be
					// read adds no users.
					ArrayList usageList = GetLineUsage(lineObjectSerial.Guid);
					foreach (ATTAdminPBXLineUsage pbxitem in usageList)
					{
						if (users.ContainsKey(pbxitem.UserGuid) == false)
						{
							users.Add(pbxitem.UserGuid, userManager.UserGet(pbxitem.UserGuid, User.ATUserIncludeFlag.ATUserIncludeFlagConfigGroup, false, User.ATUserIncludeFlag.None));
						}
					}
				}
				// These are the same branches and flags that GetUsers(CFGExtendedSearch) uses.
				ArrayList usersSearch = userManager.UserGetByBranches(Administrator.CurrentAdministrator.ListBranches, a_searchtext, User.ATUserIncludeFlag.ATUserIncludeFlagConfigGroup, true, true);
				foreach (User.ATUserSerial userSerial in usersSearch)
				{
					if (users.ContainsKey(userSerial.ObjectGuid) == false)
					{
						users.Add(userSerial.ObjectGuid, userSerial);
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure here still returns the users gathered up to that point.
				LogConfig.Generic.LOG_WARNING("ExtendedSearch.GetUsersByLineName:2", ex);
			}
			// The order of the result follows Hashtable.Values, which does not follow insertion
			// order.
			return new ArrayList(users.Values);
		}

		/// <summary>
		/// Get the usage of a line.
		/// 
		/// create a AdminService because 
		/// the Visualization.ConfigVisTelephony.TelephonyConfigManager.PBXLineManager.Usage
		/// does not support Owner 
		/// </summary>
		/// <param name="a_lineGuid"></param>
		/// <returns></returns>
		private static ArrayList GetLineUsage(ATGuid a_lineGuid)
		{
			try
			{
				// A new admin object is created for each call and disposed by the using block. It
				// clears earlier watches and registers a usage watch on just this line before
				// reading its usage.
				using (ATTAdmin adm = new ATTAdmin(ATObjectFactory.Instance.ServerObjects))
				{
					ATGuidCollection lines = new ATGuidCollection();

					lines.Add(a_lineGuid);
					adm.ClearObjectWatch();
					adm.CreateObjectWatch(lines, ATTAdminObject.PBXLine, ATTAdminObjectWatch.PBXLineUsage, 0);
					return new ArrayList(adm.GetPBXLineUsage(a_lineGuid));
				}
			}
			catch (Exception ex)
			{
				LogConfig.Generic.LOG_DEBUG("ExtendedSearch.GetLineUsage", ex);
				// Errors are logged at debug level and reported to the caller as an empty usage
				// list.
				return new ArrayList();
			}
		}

		private static string GetTeamDeskGroupsOfUser(ATGuid a_userGuid)
		{
			StringBuilder sb = new StringBuilder();
			// Collects the name of every call center container whose users include this guid,
			// sorted by container name. The containers are fetched again on every call, so once
			// per row.
			string[] teamDeskGroups = (from a in (from container in CallCenter.CCConfigurationManager.GetContainers2()
											from user in container.Users
											select new { container, user })
							   where a.user.ID == a_userGuid.Guid
							   orderby a.container.Name
							   select a.container.Name).ToArray();

			foreach (string teamDeskGroup in teamDeskGroups)
			{
				sb.Append(teamDeskGroup).Append(SplitString);
			}

			return sb.ToString();
		}

		/// <summary>
		/// Gets the lines of a user. 
		/// CAUTION! this method uses the ATActionManager: So the clues will be in
		/// AtlasConfigModuleXX.xml/ActionManagerList/ActionManager name="ActionManager.TelConfig.ActionManagerVirtualLine"
		/// 
		/// </summary>
		/// <param name="a_user">The user.</param>
		/// <returns></returns>
		private static ICollection GetLinesOfUser(User.ATUserSerial a_user)
		{
			// The action manager is resolved by its name in the loader configuration, and the
			// virtual lines are read through the named action for the user and its parent.
			IATVisualActionManager visActMgr = ATLoaderServices.GetObject("ConfigModule", "ActionManager.TelConfig.ActionManagerVirtualLine") as IATVisualActionManager;
			try
			{
				CFGVirtualLineCollectionParam lines = visActMgr.GetActionParameter(a_user.ParentObjectGuid.ToString(), a_user.ObjectGuid.ToString(), "VirtualLine.ActionGetVirtualLines") as CFGVirtualLineCollectionParam;

				return lines.VirtualLines.Values;

			}
			catch (Exception ex)
			{
				LogConfig.Generic.LOG_DEBUG("ExtendedSearch.GetLinesOfUser", ex);
				// The error is logged and then rethrown, so the caller decides what to do for this
				// user.
				throw;
			}
		}

		/// <summary>
		/// Gets a string containing the icons for every line state and the names of the lines: This string will be setted to the telephone lines column of the XamTreeview.
		/// </summary>
		/// <param name="a_linelist">A hashtable of CFGVirtualLineParm (#10991: Just the virtual lines) of a user.</param>
		/// <param name="a_temp">A StringBuilder which will be build the return value.</param>
		/// <returns></returns>
		private static string GetLinesAsHtml(Hashtable a_linelist, StringBuilder a_temp, SortedList<int, string> a_tempList)
		{
			// Conference and dynamic lines have no real line, so they carry this empty guid in
			// their guid field.
			string emptyGUID = ATGuid.EmptyGuid().ToString();
			// Resets the builder shared across rows before this user's cell is built.
			a_temp.Length = 0;
			try
			{
				a_tempList.Clear();
				foreach (DictionaryEntry entry in a_linelist)
				{
					string lineName = string.Empty;
					CFGVirtualLineParm vLine = entry.Key as CFGVirtualLineParm;
					// A line with a real line gets an icon, its name and its guid. A conference
					// line gets its name with the empty guid and no icon, and a dynamic line gets
					// a localized label. Any other line still takes its index slot, but with an
					// empty string.
					if (vLine.RealLineGuid.IsEmptyGuid == false)
					{
						CFGTelLineStateInfo linestate = entry.Value as CFGTelLineStateInfo;
						// For example, a real line named "100" produces the state icon tag, a
						// space, then "100!;!" followed by the real line guid and "!;!".
						lineName = string.Format("{0} {1}{2}{3}{4}", GetImageUrlLineState(linestate), vLine.RealLineName, SplitString, vLine.RealLineGuid, SplitString);
					}
					else if (vLine.IsConferenceLine)
					{
						/**realLaneName wird ggf. auch bei virtual conference gereicht, trotz vLine.RealLineGuid.IsEmptyGuid == true, 
						 * falls zugeordnete Leitung (ist unabhängig von confLane gecached) open
						 */
						lineName = vLine.RealLineName + SplitString + emptyGUID + SplitString;
					}
					else if (vLine.IsDynamicLine)
					{
						lineName = string.Format(ResX.Ids_ExtendedSearch_DynamicLine + SplitString + emptyGUID + SplitString);
					}
					// SortedList.Add throws on a duplicate ChildIndex. Because appending only
					// starts after this loop, any failure in this loop yields an empty cell.
					a_tempList.Add(vLine.ChildIndex, lineName);
				}
				// The SortedList enumerates in ascending ChildIndex, so lines appear in child
				// index order whatever the Hashtable order is. For example, index 1 comes before
				// index 2.
				foreach (KeyValuePair<int, string> entry in a_tempList)
				{
					a_temp.Append(entry.Value);
				}

			}
			catch (Exception ex)
			{
				LogConfig.Generic.LOG_WARNING("ExtendedSearch.GetLinesAsHtml", ex);
			}
			return a_temp.ToString();
		}

		/// <summary>
		/// Keeps only the entries whose virtual line type is MXPLine. Any failure discards all of
		/// them and returns an empty table.
		/// </summary>
		private static Hashtable GetMobileLines(Hashtable a_linelist)
		{
			Hashtable retval = new Hashtable();
			IATTVirtualLineManager virtualLineManager = ConfigVisTelephonyServices.GetTelephonyConfigManager().VirtualLineManager;
			try
			{
				foreach (DictionaryEntry entry in a_linelist)
				{
					CFGVirtualLineParm vLine = entry.Key as CFGVirtualLineParm;
					ATTUserLineTypes lineType = virtualLineManager.GetLineType(vLine.Guid);

					if (lineType == ATTUserLineTypes.MXPLine)
					{
						retval.Add(entry.Key, entry.Value);
					}
				}

			}
			catch (Exception ex)
			{
				LogConfig.Generic.LOG_WARNING("ExtendedSearch.GetMobileLines", ex);
				retval = new Hashtable();
			}

			return retval;
		}

		/// <summary>
		/// Returns null for an empty guid and for any text that ATGuid.Parse rejects, because its
		/// exceptions are swallowed.
		/// </summary>
		public static ATGuid? GetGuidOrNull(string a_guid)
		{
			ATGuid? retval = null;

			try
			{
				ATGuid guid = ATGuid.Parse(a_guid);

				if (guid.IsEmptyGuid)
				{
					retval = null;
				}
				else
				{
					retval = guid;
				}
			}
			catch (Exception)
			{
			}

			return retval;
		}

		/// <summary>
		/// A null input compares false with &gt;= 0, so it gives null, as does a negative value.
		/// For example, 3 becomes (ATTMXPCertState)3 and -1 becomes null. Values at or above zero
		/// are cast without checking that they are defined members.
		/// </summary>
		public static ATTMXPCertState? ConvertToMXPCertState(int? a_certState)
		{
			ATTMXPCertState? retval = null;
			try
			{

				if (a_certState >= 0)
				{
					retval = (ATTMXPCertState)a_certState;
				}
				else
				{
					retval = null;
				}
			}
			catch (Exception)
			{
				retval = null;
			}

			return retval;
		}

		/// <summary>
		/// Null and any state without a case, including undefined cast values, give the localized
		/// unknown text.
		/// </summary>
		public static string GetLocalizedMXPCertStateString(ATTMXPCertState? a_certState)
		{
			if (a_certState.HasValue)
			{
				switch (a_certState.Value)
				{
					case ATTMXPCertState.available:
						return ResX.Ids_ExtendedSearch_MXPCertState_Available;
					case ATTMXPCertState.expired:
						return ResX.Ids_ExtendedSearch_MXPCertState_Expired;
					case ATTMXPCertState.installed:
						return ResX.Ids_ExtendedSearch_MXPCertState_Installed;
					case ATTMXPCertState.invalid:
						return ResX.Ids_ExtendedSearch_MXPCertState_Invalid;
					case ATTMXPCertState.requested:
						return ResX.Ids_ExtendedSearch_MXPCertState_Requested;
				}
			}

			return ResX.Ids_ExtendedSearch_MXPCertState_Unknown;
		}
	}
}
