using System;
using System.Collections.Generic;
using System.Data;

namespace CALBEREL.Atlas.Visualization.Config.Branch
{
	/// <summary>
	/// Parameter der Lizenzkontingente eines Standorts: die Tabelle "ContingentInfo" (je Zeile eine Zählung,
	/// je Produkt die Spalten LicenseCount_n, ProductCode_n, ProductState_n) und die Namen der Produkte
	/// </summary>
	[Serializable]
	public class CFGBranchLicenseContingentsParam : ATVisualParamObject
	{
		#region ctors

		public CFGBranchLicenseContingentsParam(DataSet a_contingentConfiguration, Dictionary<int, string> a_products)
		{
			ContingentConfiguration = a_contingentConfiguration;
			Products = a_products;
		}

		#endregion ctors

		#region public attributes

		/// <summary>
		/// Die Kontingente des Standorts
		/// </summary>
		public DataSet ContingentConfiguration { get; private set; }

		/// <summary>
		/// Produktcode -> Produktname
		/// </summary>
		public Dictionary<int, string> Products { get; private set; }

		#endregion public attributes
	}
}
