using System;

namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
    /// <summary>
    /// A Mobile Control PBX (MXP), as the Mobile Control dialog offers it for selection
    /// </summary>
    [Serializable]
    public class CFGMobileControlConfigurationParam_MobilePBX : ATVisualParamObject
    {
        /// <summary>
        /// All three values are stored unchecked; a zero or negative day count passes through as
        /// given.
        /// </summary>
        public CFGMobileControlConfigurationParam_MobilePBX(int a_certExpirationDays, string a_guid, string a_name)
        {
            CertExpirationDays = a_certExpirationDays;
            Guid = a_guid;
            Name = a_name;
        }

        /// <summary>
        /// The days a certificate of the PBX is valid
        /// </summary>
        public int CertExpirationDays { get; set; }

        public string Guid { get; set; }

        public string Name { get; set; }
    }
}
