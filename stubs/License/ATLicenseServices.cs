// Stand-in for the Atlas server: the licence services. The stand-in's server holds no valid
// licence: it lists the products it knows with nothing licensed, hands out no single licence,
// refuses every licence package and key it is given, and has no package to remove.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CALBEREL.Atlas.License
{
    public static class ATLicenseServices
    {
        private static readonly object s_lock = new object();

        /// <summary>The single licences handed out to users and lines, worked out from the installed package.</summary>
        private static List<ATUserLicenseListEntry> s_leasedLicenses = new List<ATUserLicenseListEntry>();

        public static IATLicenseContingentConfiguration GetLicenseContingentConfiguration()
        {
            return ATLicenseContingentConfiguration.Instance;
        }

        public static IATLicenseUserConfiguration GetLicenseUserConfiguration()
        {
            return ATLicenseUserConfiguration.Instance;
        }

        /// <summary>The products licensed per user (ATProductLicenseInfo).</summary>
        public static ArrayList GetUserLicenseProductInfos()
        {
            return new ArrayList(ATProductCode.GetCodes().Where(ATProductCode.IsUserProduct).Select(c => new ATProductLicenseInfo(c)).ToList());
        }

        /// <summary>The products licensed per TAPI line (ATProductLicenseInfo).</summary>
        public static ArrayList GetTapiLineLicenseProductInfos()
        {
            return new ArrayList(ATProductCode.GetCodes().Where(c => !ATProductCode.IsUserProduct(c)).Select(c => new ATProductLicenseInfo(c)).ToList());
        }

        /// <summary>Every known product (ATLicenseProduct) with the number of licences the installed package holds for it.</summary>
        public static ArrayList GetProductLicensesInfoList()
        {
            ATLicensePackage package = ATLicenseConfiguration.Instance.GetInstalledLicensePackage();
            return new ArrayList(ATProductCode.GetCodes().Select(c => new ATLicenseProduct(c, package.GetLicenseCount(c))).ToList());
        }

        /// <summary>The single licences handed to users (ATUserLicenseListEntry), of the product (all if empty) and of owners whose name holds the text.</summary>
        public static ArrayList GetLeasedUserLicenses(ATGuid a_productGuid, string a_licenseOwner)
        {
            return GetLeasedLicenses(true, a_productGuid, a_licenseOwner);
        }

        /// <summary>The single licences handed to TAPI lines (ATUserLicenseListEntry), filtered as GetLeasedUserLicenses.</summary>
        public static ArrayList GetLeasedTapiLineLicenses(ATGuid a_productGuid, string a_licenseOwner)
        {
            return GetLeasedLicenses(false, a_productGuid, a_licenseOwner);
        }

        /// <summary>Hands the single licences out again from the installed package; a package without licences hands out none.</summary>
        public static void ReloadLicenses()
        {
            ATLicensePackage package = ATLicenseConfiguration.Instance.GetInstalledLicensePackage();
            lock (s_lock)
            {
                s_leasedLicenses = s_leasedLicenses
                    .Where(l => package.GetAllLicenses().Cast<ATLicenseProduct>().Any(p => p.ProductGuid.Equals(l.ProductGuid) && p.LicenseCount > 0))
                    .ToList();
            }
        }

        /// <summary>Checks a licence package file; the stand-in's server accepts none.</summary>
        public static string CheckLicensePackage(byte[] a_licenseFileBytes, string a_licenseFileName)
        {
            throw RefusePackage(a_licenseFileName, a_licenseFileBytes == null || a_licenseFileBytes.Length == 0);
        }

        /// <summary>Installs a licence package; the stand-in's server accepts none.</summary>
        public static void AddLicensePackage(string a_licenseFileName, string a_licenseXml)
        {
            throw RefusePackage(a_licenseFileName, string.IsNullOrWhiteSpace(a_licenseXml));
        }

        /// <summary>Removes the installed licence package; the stand-in's server has none installed.</summary>
        public static void RemoveLicensePackage()
        {
            if (ATLicenseConfiguration.Instance.GetInstalledLicensePackage().GetAllLicenses().Count == 0)
            {
                throw new ATException("No license package is installed on this server.");
            }
        }

        /// <summary>
        /// The validity of the installed licences: one row a licence, with its product, count, end and
        /// remaining days ("Validity"). A package without licences gives an empty table.
        /// </summary>
        public static DataSet GetLicensesValidInformation()
        {
            DataSet dataSet = new DataSet("LicensesValidInformation");
            DataTable table = new DataTable("Licenses");
            table.Columns.Add("ProductCode", typeof(int));
            table.Columns.Add("ProductName", typeof(string));
            table.Columns.Add("LicenseCount", typeof(int));
            table.Columns.Add("ValidUntil", typeof(DateTime));
            table.Columns.Add("Validity", typeof(int));
            dataSet.Tables.Add(table);

            ATLicensePackage package = ATLicenseConfiguration.Instance.GetInstalledLicensePackage();
            ATSoftwareAssuranceInfo assurance = package.SoftwareAssurance;
            foreach (ATLicenseProduct license in package.GetAllLicenses().Cast<ATLicenseProduct>().Where(l => l.LicenseCount > 0))
            {
                DateTime validUntil = assurance == null ? DateTime.MaxValue.Date : assurance.Date;
                table.Rows.Add(license.ProductCode, license.ProductName, license.LicenseCount, validUntil,
                    (int)Math.Min(int.MaxValue, Math.Max(0, (validUntil - DateTime.Today).TotalDays)));
            }

            dataSet.AcceptChanges();
            return dataSet;
        }

        private static ArrayList GetLeasedLicenses(bool a_forUsers, ATGuid a_productGuid, string a_licenseOwner)
        {
            lock (s_lock)
            {
                return new ArrayList(s_leasedLicenses
                    .Where(l => l.LicenseForUsers == a_forUsers)
                    .Where(l => a_productGuid == null || a_productGuid.IsEmptyGuid || l.ProductGuid.Equals(a_productGuid))
                    .Where(l => string.IsNullOrWhiteSpace(a_licenseOwner) || (l.LicenseOwner ?? string.Empty).IndexOf(a_licenseOwner.Trim(), StringComparison.OrdinalIgnoreCase) >= 0)
                    .ToList());
            }
        }

        private static ATException RefusePackage(string a_licenseFileName, bool a_empty)
        {
            string file = string.IsNullOrWhiteSpace(a_licenseFileName) ? "the license package" : "\"" + a_licenseFileName + "\"";
            return new ATException(a_empty
                ? string.Format("The license file {0} is empty.", file)
                : string.Format("The license package {0} is not valid for this server (hardware id {1}); no license was installed.", file, ATLicenseConfiguration.Instance.GetHardwareId()));
        }
    }
}
