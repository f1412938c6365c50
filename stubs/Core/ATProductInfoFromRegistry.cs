// Stand-in for the Atlas server: the installed product, read from the appSetting
// "ATProduct" (the product CALBEREL when it is missing).
using System;
using System.Configuration;

namespace CALBEREL.Atlas
{
    public class ATProductInfoFromRegistry
    {
        public ATProductCALBEREL GetInstalledProduct()
        {
            string product = ConfigurationManager.AppSettings["ATProduct"];
            return string.IsNullOrEmpty(product) ? ATProductCALBEREL.CALBEREL : (ATProductCALBEREL)Enum.Parse(typeof(ATProductCALBEREL), product, true);
        }
    }
}
