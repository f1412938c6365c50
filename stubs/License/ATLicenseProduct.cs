// Stand-in for the Atlas server: one product of a licence package, with the number of licences the package holds for it.
using System;

namespace CALBEREL.Atlas.License
{
    [Serializable]
    public class ATLicenseProduct
    {
        public ATLicenseProduct(int a_productCode, int a_licenseCount)
        {
            ProductCode = a_productCode;
            ProductGuid = ATProductCode.GetProductGuid(a_productCode);
            ProductName = ATProductCode.GetName(a_productCode);
            LicenseForUsers = ATProductCode.IsUserProduct(a_productCode);
            LicenseCount = a_licenseCount;
        }

        public ATGuid ProductGuid { get; private set; }

        public int ProductCode { get; private set; }

        public string ProductName { get; private set; }

        /// <summary>Licensed per user (true) or per line (false).</summary>
        public bool LicenseForUsers { get; private set; }

        public int LicenseCount { get; private set; }
    }
}
