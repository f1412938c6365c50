using System;
using System.Collections;

namespace CALBEREL.Atlas.Visualization.Config.License
{
  /// <summary>
  /// list of license products (product guid and description) for the license filters
  /// </summary>
  [Serializable]
  public class CFGLicenseProductListParam : ATVisualParamObject
  {
    /// <summary>
    /// create instance
    /// </summary>
    public CFGLicenseProductListParam(Hashtable a_products)
    {
      // A null table becomes an empty one, so Products is not null after construction.
      Products = a_products ?? new Hashtable();
    }

    /// <summary>
    /// product guid to description
    /// </summary>
    public Hashtable Products { get; set; }
  }
}
