using System;

namespace CALBEREL.Atlas.Visualization.Config.License
{
    /// <summary>
    /// Data of a single license handed to a user or a line (list of license infos)
    /// </summary>
    [Serializable]
    public class CFGLicenseUserInfo : ATVisualParamObject
    {
        #region construction

        /// <summary>
        /// Without a department, LicenseOwnerDepartment is String.Empty, not null.
        /// </summary>
        public CFGLicenseUserInfo(string a_product, string a_licenseOwner, DateTime a_validUntil, bool a_isLineLicense)
            : this(a_product, a_licenseOwner, String.Empty, a_validUntil, a_isLineLicense)
        {
        }

        public CFGLicenseUserInfo(string a_product, string a_licenseOwner, string a_licenseOwnerDepartment, DateTime a_validUntil, bool a_isLineLicense)
        {
            Product = a_product;
            LicenseOwner = a_licenseOwner;
            LicenseOwnerDepartment = a_licenseOwnerDepartment;
            ValidUntil = a_validUntil;
            IsLineLicense = a_isLineLicense;
        }

        #endregion

        #region properties

        public string Product { get; set; }

        /// <summary>
        /// user or line holding the license
        /// </summary>
        public string LicenseOwner { get; set; }

        public string LicenseOwnerDepartment { get; set; }

        /// <summary>
        /// This is a value type, so it always holds a date. There is no null for a license without
        /// an end.
        /// </summary>
        public DateTime ValidUntil { get; set; }

        /// <summary>
        /// license of a TAPI line (true) or of a user (false)
        /// </summary>
        public bool IsLineLicense { get; set; }

        #endregion
    }
}
