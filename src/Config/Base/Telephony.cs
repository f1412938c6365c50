using System.Linq;
using CALBEREL.Atlas.Telephony.Config;
using CALBEREL.Atlas.Visualization.Config.Telephony;

namespace CALBEREL.Atlas.Config.Base
{
    /// <summary>
    /// Zugriff auf die Telefonie-Konfiguration des Servers
    /// </summary>
    public static class Telephony
    {
        /// <summary>
        /// Die GUID des FreeSWITCH des Servers, die leere GUID, wenn keiner eingerichtet ist
        /// </summary>
        public static ATGuid FreeSwitchGuid
        {
            get
            {
                IATTConfigManager manager = ConfigVisTelephonyServices.GetTelephonyConfigManager();
                // Without a telephony config manager this yields the empty GUID, never null. The
                // query covers all PBXs (All, not EnableAll), and CFGPBXDataType decides the
                // FreeSWITCH check; with several FreeSWITCH PBXs the first one returned wins.
                ATTPBXObjectSerial freeSwitch = manager == null ? null : manager.PBXManager.Query(ATTPBXQueryParam.All, string.Empty).Cast<ATTPBXObjectSerial>()
                    .FirstOrDefault(p => new CFGPBXDataType(p.PBXType).IsFreeSwitch);
                return freeSwitch == null ? ATGuid.EmptyGuid() : freeSwitch.Guid;
            }
        }

        /// <summary>
        /// Der Konferenzdienst des Servers ist eingeschaltet
        /// </summary>
        public static bool ConferencingServiceEnabled
        {
            get { return ATConfigFile.ConferencingServiceEnabled; }
        }

        /// <summary>
        /// Konferenzen laufen auf einem eingerichteten und aktiven FreeSWITCH
        /// </summary>
        public static bool ConferencingFreeswitchEnabled
        {
            get
            {
                IATTConfigManager manager = ConfigVisTelephonyServices.GetTelephonyConfigManager();
                // Unlike FreeSwitchGuid, this queries with EnableAll and compares PBXType
                // directly. A missing manager gives false.
                return manager != null && manager.PBXManager.Query(ATTPBXQueryParam.EnableAll, string.Empty).Cast<ATTPBXObjectSerial>().Any(p => p.PBXType == ATTPBXType.FreeSwitch);
            }
        }

        /// <summary>
        /// Mindestens ein aktives FreeSWITCH-Gateway ist für Konferenzen freigegeben
        /// </summary>
        public static bool ConferencingConferencePermitted
        {
            get
            {
                IATTConfigManager manager = ConfigVisTelephonyServices.GetTelephonyConfigManager();
                // The PBX_FreeSwitch object code is passed as its decimal string. A missing
                // manager or no gateway with IsConferencePermitted gives false.
                return manager != null && manager.PBXManager.Query(ATTPBXQueryParam.Code, ((int)ATTConfigObjectCode.PBX_FreeSwitch).ToString()).Cast<ATTPBXObjectSerial>()
                    .Any(p => new ATTConfigPBX.FreeSwitchGateway(p).IsConferencePermitted);
            }
        }
    }
}
