using System;

namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
    /// <summary>
    /// Eine Mobile-Control-Anlage (MXP), wie sie der Mobile-Control-Dialog zur Auswahl anbietet
    /// </summary>
    [Serializable]
    public class CFGMobileControlConfigurationParam_MobilePBX : ATVisualParamObject
    {
        public CFGMobileControlConfigurationParam_MobilePBX(int a_certExpirationDays, string a_guid, string a_name)
        {
            CertExpirationDays = a_certExpirationDays;
            Guid = a_guid;
            Name = a_name;
        }

        /// <summary>
        /// Die Tage, die ein Zertifikat der Anlage gilt
        /// </summary>
        public int CertExpirationDays { get; set; }

        public string Guid { get; set; }

        public string Name { get; set; }
    }
}
