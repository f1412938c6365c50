// Stand-in for the Atlas server: the products of the installed licence package, as the admin client shows them.
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.License
{
    [Serializable]
    public class ATLicenseProductList : List<ATLicenseProduct>
    {
        public ATLicenseProductList(IEnumerable<ATLicenseProduct> a_products)
            : base(a_products ?? new ATLicenseProduct[0])
        {
        }
    }
}
