/*
 * Builds the data for a branch action that shows license contingent figures; Execute does no work
 * and always returns OK. GetActionInfo hides the action only when a contingent configuration
 * exists and is disabled. GetParameter fills one DataTable with a Sort and a Description column
 * followed by a count, code and state column group per product. Its rows hold the valid counts,
 * the counts configured across all branches, and five per-branch figures for the selected branch.
 * The table is returned together with a code-to-name map of the products.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using CALBEREL.Atlas.License;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using CALBEREL.Atlas.Config.Base;

namespace CALBEREL.Atlas.Visualization.Config.Branch
{
	[ATVisualActionTypeAttribute(ActionType = ATVisualActionTypes.ACTION_RETURN_OBJECT_BY_ID)]
	[ATVisualActionLoggingAttribute(LoggingEnabled = false)]
	class ActionBranchLicenseContingents : ActionBranchBase
	{
		public ActionBranchLicenseContingents()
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
				return "Branch.ActionLicenseContingents";
			}
		}

		/// <summary>
		/// Gets the display name of the action. The name is used for example in menus and tooltips.
		/// </summary>
		public override String DisplayName
		{
			get
			{
				return ResX.Ids_MenuActionBranchLicenseContingents;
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
			return new ATVisualActionResultOk();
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
			var actionInfo = BuildVisualActionInfo(a_objectType, new string[] { @"Branch.ObjectType" });
			actionInfo.AddProperty(ATVisualPropertyNames.HeaderMenuAction, true);

			IATLicenseContingentConfiguration licenseContingentConfiguration = null;
			// When GetLicenseContingentConfiguration returns null, the action stays visible; only
			// an existing but disabled configuration hides it.
			if ((licenseContingentConfiguration = ATLicenseServices.GetLicenseContingentConfiguration()) != null &&
				!licenseContingentConfiguration.IsEnabled)
				actionInfo.AddProperty(ATVisualPropertyNames.Hidden, true);

			return actionInfo;
		}

		public override IATVisualParamObject GetParameter(String a_containerID, String a_objectID)
		{
			// If there is no configuration or no contingent info, the DataSet is returned with no
			// tables and the product map is empty.
			var dataSet = new DataSet(@"ContingentConfiguration");
			var products = new Dictionary<int, string>();
			IATLicenseContingentConfiguration licenseContingentConfiguration = null;
			if ((licenseContingentConfiguration = ATLicenseServices.GetLicenseContingentConfiguration()) != null)
			{
				IATLicenseContingentInfo licenseContingentInfo = null;
				if ((licenseContingentInfo = licenseContingentConfiguration.GetContingentInfo()) != null)
				{
					var dataTable = new DataTable("ContingentInfo");

					// Column groups are numbered by the key's position in
					// ValidProductCountFromLicensePackage. For example, two codes give Sort,
					// Description, LicenseCount_0, ProductCode_0, ProductState_0, LicenseCount_1,
					// ProductCode_1 and ProductState_1, which is 8 columns. Every row below must
					// supply exactly one triplet per valid code, in that order.
					dataTable.Columns.AddRange(
						new DataColumn[] {
							new DataColumn("Sort", typeof(int)),
							new DataColumn("Description", typeof(string))
						}.Concat(licenseContingentInfo.ValidProductCountFromLicensePackage.Keys.SelectMany((code, index) =>
								new DataColumn[] {
									new DataColumn("LicenseCount_" + index.ToString(), typeof(int)),
									new DataColumn("ProductCode_" + index.ToString(), typeof(int)),
									new DataColumn("ProductState_" + index.ToString(), typeof(ATLicenseContingentInfoProductState))
								})).ToArray());
					// Each row sets Sort to the row count at insertion (0, 1, 2 and so on), so the
					// sorted view keeps insertion order.
					dataTable.DefaultView.Sort = "Sort";

					dataSet.Tables.Add(dataTable);

					// Later rows look up products[code] for every code they use, so those codes
					// must be among these valid-count keys.
					foreach (var code in licenseContingentInfo.ValidProductCountFromLicensePackage.Keys)
					{
						if (!products.ContainsKey(code))
							products.Add(code, ATProductCode.GetName(code));
					}
					
					// add valid counts
					var branchCodes = ATProductCode.GetBranchCodes();
					var validCounts = licenseContingentInfo.ValidProductCountFromLicensePackage;
					// This is row 0, holding the licensed counts with the state always OK.
					// Triplets are ordered by the code's position in the branch code list, and a
					// code missing from that list gets IndexOf -1 and comes first.
					dataTable.Rows.Add(new object[] { dataTable.Rows.Count, String.Empty }.Concat(
						validCounts.Keys.Select(code => new { LicenseCount = validCounts[code], ProductCode = code, Description = products[code] }).OrderBy(i => branchCodes.IndexOf(i.ProductCode)).SelectMany(i => new object[] { i.LicenseCount, i.ProductCode, ATLicenseContingentInfoProductState.OK })).ToArray());

					// add configured counts from all branches
					var contingentCounts = licenseContingentInfo.GetProductContingentCountFromAllBranches();
					// This is row 1. The state is NOK_CONTINGENT_EXCEEDED only when the configured
					// count is above the valid count: configured 5 against valid 3 is exceeded,
					// while 3 against 3 is OK.
					dataTable.Rows.Add(new object[] { dataTable.Rows.Count, String.Empty }.Concat(
						contingentCounts.Keys.Select(code => new { LicenseCount = contingentCounts[code], ProductCode = code, Description = products[code] }).OrderBy(i => branchCodes.IndexOf(i.ProductCode)).SelectMany(i => new object[] { i.LicenseCount, i.ProductCode, i.LicenseCount <= validCounts[i.ProductCode] ? ATLicenseContingentInfoProductState.OK : ATLicenseContingentInfoProductState.NOK_CONTINGENT_EXCEEDED })).ToArray());

					var infos = licenseContingentInfo.Info;
					// The per-branch rows are added only when Info holds at least one branch
					// entry.
					if (infos != null && infos.Count > 0)
					{
						// add info entries for current branch
						IATBranchManager branchManager = null;
						if ((branchManager = CALBEREL.Atlas.Config.Base.Branch.BranchManager) != null)
						{
							var branch = branchManager.BranchQuery(new ATGuid(a_objectID), false);
							Dictionary<int, ATLicenseContingentInfoEntry> licenseContingentInfoEntries = null;
							// A branch without its own entries gets zero counts with state OK for
							// every product code, so its rows still fill one triplet per column
							// group.
							if (infos.ContainsKey(branch.ObjectGuid))
							{
								licenseContingentInfoEntries = infos[branch.ObjectGuid];
							}
							else
							{
								licenseContingentInfoEntries = new Dictionary<int, ATLicenseContingentInfoEntry>();
								foreach (var code in products.Keys)
									licenseContingentInfoEntries.Add(code, new ATLicenseContingentInfoEntry(0, 0, 0, 0, 0, ATLicenseContingentInfoProductState.OK));
							}

							// This adds five rows, with Sort values 2 to 6. Each row reads the
							// named property of every entry by reflection, with a case-insensitive
							// match, and casts it to int.
							foreach (var propertyName in new string[] { "ConfiguredLicenseCount", "RealLicenseCount", "UserUsedLicenseCount", "FreeLicenseCount", "UserWaitingForLicenseCount" })
							{
								dataTable.Rows.Add(new object[] { dataTable.Rows.Count, String.Empty }.Concat(
									licenseContingentInfoEntries.Keys.Select(code => new
									{
										LicenseCount = (int)typeof(ATLicenseContingentInfoEntry).GetProperty(propertyName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.IgnoreCase).GetValue(licenseContingentInfoEntries[code]),
										ProductCode = code,
										Description = products[code],
										ProductState = licenseContingentInfoEntries[code].ProductState
									}).OrderBy(i => branchCodes.IndexOf(i.ProductCode)).SelectMany(i => new object[] { i.LicenseCount, i.ProductCode, i.ProductState })).ToArray());
							}
						}
					}
				}
			}

			// The product names go along with the data so that codes in the table can be shown
			// with their names.
			return new CFGBranchLicenseContingentsParam(dataSet, products);
		}
	}
}
