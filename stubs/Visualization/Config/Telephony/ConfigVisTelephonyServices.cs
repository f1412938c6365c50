// Stand-in for the Atlas server: the telephony module's configuration services, which it hands
// to the configuration module (the telephony configuration and its listings).
using CALBEREL.Atlas.Telephony.Config;

namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
    public static class ConfigVisTelephonyServices
    {
        public static IATTConfigManager GetTelephonyConfigManager()
        {
            return ATTConfigManager.Instance;
        }

        /// <summary>The call number and the name of the PBX line; both stay as given when there is no such line.</summary>
        public static void GetLineInfoData(ATGuid a_realLineGuid, ref string a_lineInfo, ref string a_realLineName)
        {
            ATTPBXLineObjectSerial line = a_realLineGuid == null || a_realLineGuid.IsEmptyGuid ? null : ATTVirtualLineManager.Instance.GetPBXLine(a_realLineGuid);
            if (line != null)
            {
                a_lineInfo = line.LineAddress ?? string.Empty;
                a_realLineName = line.Name ?? string.Empty;
            }
        }

        /// <summary>The state of the PBX line behind each of the virtual lines (CFGVirtualLineParm): CFGTelLineStateInfo by virtual line.</summary>
        public static System.Collections.Hashtable GetLineState(System.Collections.ICollection a_virtualLines)
        {
            var result = new System.Collections.Hashtable();
            foreach (CFGVirtualLineParm line in a_virtualLines ?? new CFGVirtualLineParm[0])
            {
                result[line] = ATTLineStateMonitor.Instance.GetLineState(line);
            }

            return result;
        }

        /// <summary>The Mobile Control PBXs: their names by their GUIDs (as text).</summary>
        public static System.Collections.Hashtable GetMobilePBXList(bool a_throwOnError)
        {
            var result = new System.Collections.Hashtable();
            foreach (ATTPBXObjectSerial pbx in ATTPBXManager.Instance.Query(ATTPBXQueryParam.PBX_BY_TYPE, ((int)ATTPBXType.InterOpMXP).ToString()))
            {
                result[pbx.Guid.ToString()] = pbx.Name ?? string.Empty;
            }

            return result;
        }

        /// <summary>The Mobile Control certificates of the PBX (null: all) in the state (null: all); an unknown PBX finds none, or throws.</summary>
        public static System.Collections.Generic.List<CALBEREL.Atlas.Telephony.Config.MXP.TMXPCertItem> QueryCertInfo(ATGuid a_pbxGuid, ATTMXPCertState? a_state, bool a_throwOnError)
        {
            if (a_pbxGuid != null && !a_pbxGuid.IsEmptyGuid && CALBEREL.Atlas.Telephony.Config.MXP.TMXPCertManager.GetMobilePBX(a_pbxGuid) == null)
            {
                if (a_throwOnError)
                {
                    throw new System.ArgumentException(string.Format("'{0}' is no Mobile Control PBX.", a_pbxGuid));
                }

                return new System.Collections.Generic.List<CALBEREL.Atlas.Telephony.Config.MXP.TMXPCertItem>();
            }

            return CALBEREL.Atlas.Telephony.Config.MXP.TMXPCertManager.Instance.Query(a_pbxGuid, a_state);
        }

        /// <summary>Brings the states of the Mobile Control certificates up to date (of the PBX / the user when given).</summary>
        public static void UpdateCertStatus(ATGuid a_pbxGuid, ATGuid a_userGuid, bool a_throwOnError)
        {
            CALBEREL.Atlas.Telephony.Config.MXP.TMXPCertManager.Instance.UpdateStatus(a_pbxGuid, a_userGuid);
        }

        /// <summary>Deletes the Mobile Control certificates; GUIDs that name no certificate throw (or are passed over).</summary>
        public static void ClearCert(System.Collections.Generic.IEnumerable<ATGuid> a_certGuids, bool a_throwOnError)
        {
            System.Collections.Generic.List<ATGuid> unknown = CALBEREL.Atlas.Telephony.Config.MXP.TMXPCertManager.Instance.Clear(a_certGuids);
            if (unknown.Count > 0 && a_throwOnError)
            {
                throw new System.ArgumentException(string.Format("No certificate '{0}'.", string.Join("', '", unknown)));
            }
        }

        /// <summary>The telephony module's objects that the configuration module serves by name; null for other names.</summary>
        public static object GetObject(string a_objectName)
        {
            switch (a_objectName)
            {
                case ActionManagerVirtualLine.ObjectName:
                    return ActionManagerVirtualLine.Instance;
                default:
                    return null;
            }
        }
    }
}
