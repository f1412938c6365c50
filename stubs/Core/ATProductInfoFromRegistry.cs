// Stand-in for the Atlas server: the installed product, read from the appSetting
// "ATProduct" (the product CALBEREL when it is missing).
using System;
using CALBEREL.Atlas.Config;

namespace CALBEREL.Atlas
{
    public class ATProductInfoFromRegistry
    {
        public ATProductCALBEREL GetInstalledProduct()
        {
            return (ATProductCALBEREL)Enum.Parse(typeof(ATProductCALBEREL), ATAppSettings.Get("ATProduct", ATProductCALBEREL.CALBEREL.ToString()), true);
        }
    }
}
