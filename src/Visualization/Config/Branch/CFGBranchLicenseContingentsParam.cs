using System;
using System.Collections.Generic;
using System.Data;

namespace CALBEREL.Atlas.Visualization.Config.Branch
{
	/// <summary>
	/// Parameters of a branch's license contingents: the table "ContingentInfo" (one count per row,
	/// per product the columns LicenseCount_n, ProductCode_n, ProductState_n) and the product names
	/// </summary>
	[Serializable]
	public class CFGBranchLicenseContingentsParam : ATVisualParamObject
	{
		#region ctors

		/// <summary>
		/// Both references are stored as given. Unlike other parameter objects, null is not
		/// replaced with an empty value.
		/// </summary>
		public CFGBranchLicenseContingentsParam(DataSet a_contingentConfiguration, Dictionary<int, string> a_products)
		{
			ContingentConfiguration = a_contingentConfiguration;
			Products = a_products;
		}

		#endregion ctors

		#region public attributes

		/// <summary>
		/// The branch's contingents
		/// </summary>
		public DataSet ContingentConfiguration { get; private set; }

		/// <summary>
		/// Product code -> product name
		/// </summary>
		public Dictionary<int, string> Products { get; private set; }

		#endregion public attributes
	}
}
