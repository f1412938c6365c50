using System;
using System.Collections.Generic;
using System.Data;

namespace CALBEREL.Atlas.Visualization.Config.License
{
  /// <summary>
  /// parameter of the license contingents settings: enabled state, the contingents per branch and the products
  /// </summary>
  [Serializable]
  public class CFGLicenseContingentsParam : ATVisualParamObject
  {
    /// <summary>
    /// create instance
    /// </summary>
    public CFGLicenseContingentsParam(DataSet a_contingentConfiguration, Dictionary<int, string> a_products)
    {
      ContingentConfiguration = a_contingentConfiguration;
      // A null product map becomes an empty one, so Products is not null after construction.
      // ContingentConfiguration is kept as passed, even if null, and IsEnabled starts as false.
      Products = a_products ?? new Dictionary<int, string>();
    }

    /// <summary>
    /// license contingents are used
    /// </summary>
    public bool IsEnabled { get; set; }

    /// <summary>
    /// table "ContingentInfo": one row per branch (keyed by BranchGuid) with the counts per product
    /// </summary>
    public DataSet ContingentConfiguration { get; set; }

    /// <summary>
    /// product code and name of the products shown
    /// </summary>
    public Dictionary<int, string> Products { get; set; }
  }
}
