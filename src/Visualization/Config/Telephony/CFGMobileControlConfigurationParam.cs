using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
    /// <summary>
    /// Parameters of the Mobile Control dialog: the Mobile Control PBXs by their GUID
    /// </summary>
    [Serializable]
    public class CFGMobileControlConfigurationParam : ATVisualParamObject
    {
        public CFGMobileControlConfigurationParam(Dictionary<string, CFGMobileControlConfigurationParam_MobilePBX> a_mobilePBXs)
        {
            // A null dictionary becomes an empty one, so MobilePBXs is not null right after
            // construction; a given dictionary is kept by reference.
            MobilePBXs = a_mobilePBXs ?? new Dictionary<string, CFGMobileControlConfigurationParam_MobilePBX>();
        }

        /// <summary>
        /// The Mobile Control PBXs by their GUID, sorted by name
        /// </summary>
        public Dictionary<string, CFGMobileControlConfigurationParam_MobilePBX> MobilePBXs { get; set; }
    }
}
