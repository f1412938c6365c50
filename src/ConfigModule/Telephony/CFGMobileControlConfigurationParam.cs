using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
    /// <summary>
    /// Parameter des Mobile-Control-Dialogs: die Mobile-Control-Anlagen nach ihrer GUID
    /// </summary>
    [Serializable]
    public class CFGMobileControlConfigurationParam : ATVisualParamObject
    {
        public CFGMobileControlConfigurationParam(Dictionary<string, CFGMobileControlConfigurationParam_MobilePBX> a_mobilePBXs)
        {
            MobilePBXs = a_mobilePBXs ?? new Dictionary<string, CFGMobileControlConfigurationParam_MobilePBX>();
        }

        /// <summary>
        /// Die Mobile-Control-Anlagen nach ihrer GUID, nach Namen sortiert
        /// </summary>
        public Dictionary<string, CFGMobileControlConfigurationParam_MobilePBX> MobilePBXs { get; set; }
    }
}
