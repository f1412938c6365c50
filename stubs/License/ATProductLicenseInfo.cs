// Stand-in for the Atlas server: a product that licences can be handed out for (for a filter's product list).
using System;

namespace CALBEREL.Atlas.License
{
    [Serializable]
    public class ATProductLicenseInfo
    {
        public ATProductLicenseInfo(int a_productCode)
        {
            Guid = ATProductCode.GetProductGuid(a_productCode);
            Description = ATProductCode.GetName(a_productCode);
        }

        public ATGuid Guid { get; private set; }

        public string Description { get; private set; }
    }
}
