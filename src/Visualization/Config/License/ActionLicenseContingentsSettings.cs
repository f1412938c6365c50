/*
 * Hidden container action for license contingents, which are per-branch license counts for each
 * product. GetParameter builds a DataSet with one table, "ContingentInfo". The table has four
 * fixed columns, then four columns for each product index n. Its rows are one for the license
 * package counts, one for the summed branch contingents, and one per branch. The client edits the
 * configured counts. Execute reads the rows back by branch GUID. When enabled, it passes the
 * counts and every branch's license timestamp to the contingent configuration; otherwise it
 * disables it. In both cases it then asks a loaded manager to reload licenses.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.License;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.TeamDesk;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Visualization;

namespace CALBEREL.Atlas.Visualization.Config.License
{
  using Branch = CALBEREL.Atlas.Config.Base.Branch;
  [ATVisualActionType(ActionType = ATVisualActionTypes.ActionMarker, IsContainerAction = true)]
  class ActionLicenseContingentsSettings : ATVisualAction
  {
    
    /// <summary>
    /// create instance
    /// </summary>
    internal ActionLicenseContingentsSettings() { }

    /// <summary>
    /// <see cref="ATVisualAction.ActionID"/>
    /// </summary>
    public override string ActionID
    {
      get { return "Action.LicenseContingents.Settings"; }
    }

    /// <summary>
    /// <see cref="ATVisualAction.DisplayName"/>
    /// </summary>
    public override string DisplayName
    {
      get { return String.Empty; }
    }

    /// <summary>
    /// <see cref="ATVisualAction.Execute"/>
    /// </summary>
    public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
    {
      // Any other parameter type gives null. In that case nothing changes and the ok result at the
      // end carries null.
      var parameter = a_param as CFGLicenseContingentsParam;
      try
      {
        if(parameter != null)
        {
          IATLicenseContingentConfiguration contingentConfiguration = null;
          
          // Without a contingent configuration service, Execute changes nothing and still returns
          // ok.
          if((contingentConfiguration = ATLicenseServices.GetLicenseContingentConfiguration()) != null)
          {
            if(parameter.IsEnabled)
            {
              // The list receives a timestamp for every queried branch, even a branch with no row
              // in the table.
              SortedList<ATGuid, string> list = new SortedList<ATGuid, string>();
              Dictionary<ATGuid, Dictionary<int, int>> contConfigurations = new Dictionary<ATGuid, Dictionary<int, int>>();
              
              // collect contingents
              foreach(ATBranch branch in Branch.BranchManager.BranchQueryAll(false, false, ATConfigFile.ClientConfigShowInternalBranches))
              {
                // SortedList.Add throws on a duplicate key, so a branch GUID returned twice ends
                // in the error result.
                list.Add(branch.ObjectGuid, branch.LicenseTimestamp);

                // Rows.Find depends on the BranchGuid primary key that GetParameter sets. A branch
                // without a row gets no entry in contConfigurations.
                DataRow row = parameter.ContingentConfiguration.Tables[0].Rows.Find(branch.ObjectGuid.ToString());
                if(row != null)
              {
                  var contConfig = new Dictionary<int, int>();
                  // Products.Count gives the number of column groups. With two products, this
                  // reads ProductCode_0/ConfiguredLicenseCount_0 and then
                  // ProductCode_1/ConfiguredLicenseCount_1.
                  for(int i = 0; i < parameter.Products.Count; i++)
                  {
                    // The unboxing casts throw on an empty (DBNull) cell. A product code that
                    // repeats within a row throws on Add. Either case ends in the error result.
                    contConfig.Add((int)row["ProductCode_" + i], (int)row["ConfiguredLicenseCount_" + i]);
                  }
                  contConfigurations.Add(branch.ObjectGuid, contConfig);
                }
              }

              // Enable receives both the per-branch counts and the timestamp list built above.
              contingentConfiguration.Enable(new ATLicenseContingent(contConfigurations, list));

              // reload license now
              IATTeamDeskLicenseManager teamDeskLicenseManager = ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas,
                                                                                          ATLoaderServices.ObjectNameTeamDeskLicenseManager) as IATTeamDeskLicenseManager;
              // If no license manager is registered, the reload is skipped, but the new setting
              // has already been applied.
              if(teamDeskLicenseManager != null)
              {
                teamDeskLicenseManager.ReloadLicense();
              }
            }
            else
            {
              // Disabling uses no table data. The reload goes through the object loaded under the
              // user manager name.
              contingentConfiguration.Disable();

              // reload license now
              IATBranchManager userMgr = ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameUserManager) as IATBranchManager;
              if(userMgr != null)
              {
                userMgr.LicenseReload();
              }
            }
          }
        }
      }
      catch(ATSecurityException se)
      {
        return new ATVisualActionResultError(new ATVisualParamObjectError(se.GetExceptionMessage()));
      }
      catch(Exception e)
      {
        return new ATVisualActionResultError(new ATVisualParamObjectError(e.Message));
      }
      // The caller's own parameter object comes back unchanged on success.
      return new ATVisualActionResultOk(parameter);
    }

    /// <summary>
    /// <see cref="ATVisualAction.GetActionInfo"/> (SYNCHR) 
    /// </summary>
    public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
    {
      ATVisualActionInfo info = new ATVisualActionInfo(ActionID, DisplayName);
      // Hidden keeps the action out of menus; the client calls it directly by its ActionID.
      info.AddProperty("Hidden", true);
      return info;
    }

    /// <summary>
    /// <see cref="ATVisualAction.GetParameter"/>
    /// </summary>
    public override IATVisualParamObject GetParameter(string containerID, string objectID)
    {
      // If there is no configuration service or no contingent info, the DataSet has no tables,
      // products stays empty and enabled stays false.
      DataSet contingentConfiguration = new DataSet("ContingentConfiguration");

      bool enabled = false;
      Dictionary<int, string> products = new Dictionary<int, string>();

      IATLicenseContingentConfiguration iATLicenseContingentConfiguration = null;
      if((iATLicenseContingentConfiguration = ATLicenseServices.GetLicenseContingentConfiguration()) != null)
      {
        IATLicenseContingentInfo iATLicenseContingentInfo = null;
        if((iATLicenseContingentInfo = iATLicenseContingentConfiguration.GetContingentInfo()) != null)
        {
          // build configuration data table
          DataTable tableContingentInfo = new DataTable("ContingentInfo");
          // Columns are numbered by position in the package keys, not by product code. For two
          // codes the columns are Sort, BranchGuid, BranchName, BranchProductState, then
          // ConfiguredLicenseCount_0, UserWaitingForLicenseCount_0, ProductCode_0, ProductState_0,
          // then the same four with _1. ProductCode_n records which product a group holds.
          DataColumn[] columns = new DataColumn[] {
              new DataColumn("Sort", typeof(int)),
              new DataColumn("BranchGuid", typeof(string)),
              new DataColumn("BranchName", typeof(string)),
              new DataColumn("BranchProductState", typeof(ATLicenseContingentInfoProductState))
            }.Concat(iATLicenseContingentInfo.ValidProductCountFromLicensePackage.Keys.SelectMany((code, index) => new DataColumn[] {
              new DataColumn("ConfiguredLicenseCount_" + index, typeof(int)),
              new DataColumn("UserWaitingForLicenseCount_" + index, typeof(int)),
              new DataColumn("ProductCode_" + index, typeof(int)),
              new DataColumn("ProductState_" + index, typeof(ATLicenseContingentInfoProductState))
            })).ToArray();
          tableContingentInfo.Columns.AddRange(columns);
          // Sort is filled with the row count at insertion time, so the view keeps insertion
          // order.
          tableContingentInfo.DefaultView.Sort = "Sort";
          // BranchGuid is the key that Execute's Rows.Find relies on. Adding a second row with the
          // same GUID throws a ConstraintException.
          tableContingentInfo.PrimaryKey = new DataColumn[] {
            tableContingentInfo.Columns[1]
          };
          contingentConfiguration.Tables.Add(tableContingentInfo);
          
          enabled = iATLicenseContingentConfiguration.IsEnabled;
          

          // collect products
          foreach(int productCode in iATLicenseContingentInfo.ValidProductCountFromLicensePackage.Keys)
          {
            if(!products.ContainsKey(productCode))
            {
              // Every product code used in the rows below must be present here. Otherwise the
              // products[code] lookups throw KeyNotFoundException.
              products.Add(productCode, ATProductCode.GetName(productCode));
            }
          }

          // build order for product information display, i.e. system default product codes first and dynamic at the back
          List<int> branchCodes = ATProductCode.GetBranchCodes();

          // collect valid product count from license package
          Dictionary<int, int> validProducts = iATLicenseContingentInfo.ValidProductCountFromLicensePackage;
          // Row 0 holds the license package counts. It has 4 values plus 4 per product code and
          // must not be longer than the column list. OrderBy is stable, and IndexOf gives -1 for a
          // code missing from branchCodes. With branchCodes [5,7] and keys {7,5,9}, the order is
          // 9, 5, 7.
          tableContingentInfo.Rows.Add(new object[] { 
              tableContingentInfo.Rows.Count,
              "00000000-0000-0000-0000-000000000001", // Branch.Guid, not set for local default contingents
              String.Empty, // Branch.Name, not set for local default contingents
              ATLicenseContingentInfoProductState.Valid // Branch.ProductState, default value (not a branch product)
            }.Concat(validProducts.Keys
                .Select(code => new { ConfiguredLicenseCount = validProducts[code],
                                      ProductCode = code,
                                      ProductName = products[code] })
                .OrderBy(i => branchCodes.IndexOf(i.ProductCode)) // keep system default order
                .SelectMany(i => new object[] {
                  i.ConfiguredLicenseCount, // ConfiguredLicenseCount_n
                  0,                        // UserWaitingForLicenseCount_n, not set for local default contingents
                  i.ProductCode,            // ProductCode_n
                  ATLicenseContingentInfoProductState.Valid // ProductState_n, always valid for default contingents because limited by license package information
                })).ToArray());

          // collect contingent counts from all branches
          Dictionary<int, int> productContingents = iATLicenseContingentInfo.GetProductContingentCountFromAllBranches();
          // Row 1 holds the summed contingents of all branches. A product is Invalid when its sum
          // exceeds the package count: 12 against a package count of 10 is Invalid, and 10 against
          // 10 is Valid. A code not in the package throws in validProducts[...].
          tableContingentInfo.Rows.Add(new object[] {
              tableContingentInfo.Rows.Count,
              "00000000-0000-0000-0000-000000000002", // Branch.Guid, not set for local default contingents
              String.Empty, // Branch.Name, not set for local default contingents
              ATLicenseContingentInfoProductState.Valid  // Branch.ProductState, default value (not a branch product)
            }.Concat(productContingents.Keys
                .Select(code => new { ConfiguredLicenseCount = productContingents[code],
                                      ProductCode = code,
                                      ProductName = products[code] })
                .OrderBy(i => branchCodes.IndexOf(i.ProductCode)) // keep system default order 
                .SelectMany(i => new object[] {
                  i.ConfiguredLicenseCount, // ConfiguredLicenseCount_n
                  0,                        // UserWaitingForLicenseCount_n, not set for local default contingents
                  i.ProductCode,            // ProductCode_n
                  (i.ConfiguredLicenseCount <= validProducts[i.ProductCode] ? ATLicenseContingentInfoProductState.Valid : ATLicenseContingentInfoProductState.Invalid) // ProductState_n
                })).ToArray());

          // A branch missing from productStates is shown as Valid.
          var productStates = iATLicenseContingentInfo.GetBranchProductStates();

          // collect from all branches
          var info = iATLicenseContingentInfo.Info;

          // Without per-branch info, the table keeps only the two summary rows.
          if(info != null && info.Count > 0)
          {
            IATBranchManager branchMgr = null;
            if((branchMgr = Branch.BranchManager) != null)
            {
              var branches = branchMgr.BranchQueryAll(true, false, ATConfigFile.ClientConfigShowInternalBranches);
              Dictionary<int, ATLicenseContingentInfoEntry> nullState = null;

              // Branch rows follow name order, so their Sort values start at 2. The name text uses
              // the singular or plural resource depending on UserCount.
              foreach(var branch in branches.OrderBy(b => b.Name))
              {
                // get branch product state
                var productState = ATLicenseContingentInfoProductState.Valid;
                if(productStates.ContainsKey(branch.ObjectGuid))
                {
                  productState = productStates[branch.ObjectGuid];
                }

                // get branch license contingent info
                Dictionary<int, ATLicenseContingentInfoEntry> infoEntries = null;
                // A branch with no entry in info still gets a row, filled with zero counts.
                if(info.ContainsKey(branch.ObjectGuid))
                {
                  infoEntries = info[branch.ObjectGuid];
                }
                else
                {
                  // nullState is created at most once and shared by every branch without info. It
                  // covers every product code with zeros and Valid.
                  if(nullState == null)
                  {
                    // lazy instantiation
                    nullState = new Dictionary<int, ATLicenseContingentInfoEntry>();
                    foreach(int code in products.Keys)
                    {
                      // prepare information for contingent types with no information
                      nullState.Add(code, new ATLicenseContingentInfoEntry(0,0,0,0,0,ATLicenseContingentInfoProductState.Valid));
                    }
                  }

                  // use null valued info
                  infoEntries = nullState;
                }

                // add row with state info
                tableContingentInfo.Rows.Add(new object[] {
                  tableContingentInfo.Rows.Count,
                  branch.ObjectGuid.ToString(),
                  (branch.UserCount == 1) ? ResX.Ids_BranchConfigGroup_User(branch.Name) : ResX.Ids_BranchConfigGroup_Users(branch.Name, branch.UserCount),
                  productState
                }.Concat(infoEntries.Keys
                    .Select(code => new { ConfiguredLicenseCount = infoEntries[code].ConfiguredLicenseCount,
                                          UserWaitingForLicenseCount = infoEntries[code].UserWaitingForLicenseCount,
                                          ProductCode = code,
                                          ProductName = products[code],
                                          ProductState = infoEntries[code].ProductState })
                    .OrderBy(i => branchCodes.IndexOf(i.ProductCode)) // keep system default order
                    .SelectMany(i => new object[] {
                      i.ConfiguredLicenseCount,   // ConfiguredLicenseCount_n
                      i.UserWaitingForLicenseCount, // UserWaitingForLicenseCount_n
                      i.ProductCode,              // ProductCode_n
                      i.ProductState              // ProductState_n
                    })).ToArray());
              }
            }
          }
        }
      }
      // After AcceptChanges every row is Unchanged, so later client edits are tracked against
      // these values.
      contingentConfiguration.AcceptChanges();

      // build parameter object
      var param = new CFGLicenseContingentsParam(contingentConfiguration, products) { IsEnabled = enabled };
      // This describes the IsEnabled field to the client with its label resource.
      param.SetParameterInfo(new ATVisualParameterInfo("IsEnabled", ResX.Ids_ActionLicenseContingentsSettings_IsEnabled, true, String.Empty));
      param.AddChangeListener();
      
      return param;
    }
  }
}
