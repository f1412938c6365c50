/*
 * Base for mobile-control configuration actions. GetParameter builds a
 * CFGMobileControlConfigurationParam from every InterOpMXP PBX, while Execute does no work and
 * returns Ok.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Telephony.Config;

using CALBEREL.Atlas.ExtensionMethods.String;

namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
    [ATVisualActionLoggingAttribute(LoggingEnabled = false)]
    internal abstract class ActionBaseMobileControlConfiguration : ActionBase
    {
        internal ActionBaseMobileControlConfiguration() : base()
        {
        }

        /// <summary>
        /// Rebuilt on each read with a new config manager and query, so every GetParameter call
        /// sees current PBX data; keys are PBX GUID strings, and entries are added in ascending
        /// name order.
        /// </summary>
        private Dictionary<string, CFGMobileControlConfigurationParam_MobilePBX> MobilePBXList
        {
            get
            {
                var mobilePBXs = new Dictionary<string, CFGMobileControlConfigurationParam_MobilePBX>();
                IATTConfigManager cm = new ATTConfigManager(true);
                IATTPBXManager pm;

                if (cm != null && (pm = cm.PBXManager) != null)
                {
                    // The PBX type filter is passed as the enum's integer value in string form.
                    var al = pm.Query(ATTPBXQueryParam.PBX_BY_TYPE, Convert.ToString((int)ATTPBXType.InterOpMXP));

                    // A null or empty query result yields an empty dictionary rather than null.
                    if (al != null && al.Count > 0)
                    {
                        List<ATTPBXObjectSerial> list = new List<ATTPBXObjectSerial>();

                        foreach (ATTPBXObjectSerial pbx in al)
                        {
                            list.Add(pbx);
                        }

                        var orderedList = from t in list orderby t.Name ascending select t;

                        foreach (var pbx in orderedList)
                        {
                            var mx = new ATTConfigPBX.MXP(pbx);

                            // Dictionary.Add throws if two PBXs share a GUID.
                            mobilePBXs.Add(mx.Guid.ToString(), new CFGMobileControlConfigurationParam_MobilePBX(mx.CertExpirationDays, mx.Guid.ToString(), mx.Name));
                            // Only plain values are copied out of the MXP wrapper before Detach,
                            // so the dictionary keeps no reference to it.
                            mx.Detach();
                        }
                    }
                }

                return mobilePBXs;
            }
        }

        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            return new ATVisualActionResultOk();
        }

        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            return new CFGMobileControlConfigurationParam(MobilePBXList);
        }
    }
}
