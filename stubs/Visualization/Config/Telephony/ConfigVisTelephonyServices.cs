// Stand-in for the Atlas server: the telephony module's configuration services, which it hands
// to the configuration module (the telephony configuration and its listings). The stand-in's
// telephony server reaches no PBX: every switched-on PBX is down; the lines' states are those of
// the line state monitor.
using System.Linq;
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
                case ActionManagerTelConfig.ObjectName:
                    return ActionManagerTelConfig.Instance;
                case ActionManagerPBXContainerFixnet.ObjectName:
                    return ActionManagerPBXContainerFixnet.Instance;
                case ActionManagerSatellite.ObjectName:
                    return ActionManagerSatellite.Instance;
                case ActionManagerCallCenterGroup.ObjectName:
                    return ActionManagerCallCenterGroup.Instance;
                default:
                    return null;
            }
        }
            #region configuration tree

        public static IATVisualActionManager GetActionManagerTelConfig()
        {
            return ActionManagerTelConfig.Instance;
        }

        public static IATVisualActionManager GetActionManagerCallCenterGroup()
        {
            return ActionManagerCallCenterGroup.Instance;
        }

        public static ICFGCTILogExplorer GetCTILogExplorer()
        {
            return CFGCTILogExplorer.Instance;
        }

        /// <summary>The satellite servers; the stand-in's server has none.</summary>
        public static ATVisualTransportContainer CreateSatellitesContainerResources()
        {
            return new ATVisualTransportContainer();
        }

        /// <summary>The devices registered with Mobile Control (one for each certificate), filtered by the user's name.</summary>
        public static ATVisualTransportContainer CreateMobileControlDeviceContainerResources(string a_containerID, IATVisualFilter a_filter)
        {
            IATVisualFilterElement element = a_filter == null ? null : a_filter.GetFilterElement(MobileControlDeviceFilterFulltext);
            var search = new ATSearchString(element == null || element.FilterValue == null ? null : System.Convert.ToString(element.FilterValue));
            var result = new ATVisualResourceCollection();
            foreach (CALBEREL.Atlas.Telephony.Config.MXP.TMXPCertItem cert in CALBEREL.Atlas.Telephony.Config.MXP.TMXPCertManager.Instance.Query(null, null))
            {
                IATVisualObject device = CreateMobileControlDeviceResource(a_containerID, cert);
                if (search.Check(new[] { device.Name, ((ATVisualObject)device).Description }))
                {
                    result.Add(device);
                }
            }

            return new ATVisualTransportContainer(result);
        }

        public static IATVisualFilter CreateMobileControlDeviceContainerFilter()
        {
            return ATVisualFilterFactory.CreateFilter("MobileControlDeviceContainer.ObjectType", new System.Collections.Generic.Dictionary<string, IATVisualFilterElement>
            {
                { MobileControlDeviceFilterFulltext, ATVisualFilterFactory.CreateFilterElement(MobileControlDeviceFilterFulltext, MobileControlDeviceFilterFulltext, new System.Collections.Generic.List<ATVisualFilterService.Operators> { ATVisualFilterService.Operators.Contains }, ATVisualFilterFactory.FilterElementType.String) },
            });
        }

        /// <summary>The filter of the line listing: a full text over name and number ("name") and the PBX.</summary>
        public static IATVisualFilter CreateLineContainerFilter()
        {
            return ATVisualFilterFactory.CreateFilter("PBX.Container.Line", new System.Collections.Generic.Dictionary<string, IATVisualFilterElement>
            {
                { "name", ATVisualFilterFactory.CreateFilterElement("name", "name", new System.Collections.Generic.List<ATVisualFilterService.Operators> { ATVisualFilterService.Operators.Contains }, ATVisualFilterFactory.FilterElementType.String) },
                { "calberelAtlasPBXLine_PBXGuid", ATVisualFilterFactory.CreateFilterElement("calberelAtlasPBXLine_PBXGuid", "calberelAtlasPBXLine_PBXGuid", new System.Collections.Generic.List<ATVisualFilterService.Operators> { ATVisualFilterService.Operators.Equal }, ATVisualFilterFactory.FilterElementType.Guid) },
            });
        }

        /// <summary>A resource of the telephony configuration (a Mobile Control device), null when there is none.</summary>
        public static IATVisualObject GetResource(string a_objectID, string a_objectType)
        {
            if (a_objectType != MobileControlDeviceObjectType || !ATGuid.IsValidGuid(a_objectID))
            {
                return null;
            }

            CALBEREL.Atlas.Telephony.Config.MXP.TMXPCertItem cert = CALBEREL.Atlas.Telephony.Config.MXP.TMXPCertManager.Instance.Query(null, null)
                .Find(c => c.ATGuid == new ATGuid(a_objectID));
            return cert == null ? null : CreateMobileControlDeviceResource("00000000-0000-0000-0000-000000000720", cert);
        }

        /// <summary>The visual resource of a telephony directory object (dial parameters, PBX, line) with its list data.</summary>
        public static ATVisualObject CreateVisualResource(string a_className, CALBEREL.Atlas.Directory.ATDirectoryObject a_directoryObject, string a_name, string a_description, string a_parentGuid, string a_classMemberOf, string a_objectType)
        {
            var resource = new ATVisualResource(a_name, a_description, a_parentGuid, a_directoryObject.ObjectGuid.ToString(), a_objectType, ActionManagerTelConfig.Instance);
            var pbx = a_directoryObject.Data as ATTPBXObjectSerial;
            var dialParam = a_directoryObject.Data as ATTDialParamObjectSerial;
            var line = a_directoryObject.Data as ATTPBXLineObjectSerial;
            if (pbx != null)
            {
                resource.ObjectData = new CFGPBXData(pbx, GetDialParamName(pbx.DialParamGuid));
            }
            else if (dialParam != null)
            {
                resource.ObjectData = new CFGDialParamData(dialParam);
            }
            else if (line != null)
            {
                resource.ObjectData = new CFGLineData(line.LineAddress, GetPBXName(line.PBXGuid), false, string.Empty, string.Empty);
            }

            return resource;
        }

        /// <summary>Fills in the state of the listed PBXs.</summary>
        public static void UpdatePBXState(ref ATVisualTransportContainer a_container)
        {
            foreach (ATVisualObject resource in a_container.GetResources().OfType<ATVisualObject>())
            {
                var data = resource.ObjectData as CFGPBXData;
                if (data != null)
                {
                    ATTPBXObjectSerial pbx = FindPBX(new ATGuid(resource.ID));
                    data.StateInfo = pbx == null || !pbx.Enabled ? ATTPBXState.DISABLED : ATTPBXState.DOWN;
                }
            }
        }

        /// <summary>Fills in the state of the listed PBX lines.</summary>
        public static void UpdateLineState(ref ATVisualTransportContainer a_container)
        {
            foreach (ATVisualObject resource in a_container.GetResources().OfType<ATVisualObject>())
            {
                var data = resource.ObjectData as CFGLineData;
                if (data != null)
                {
                    data.StateInfo = ATTLineStateMonitor.Instance.GetLineState(new CFGVirtualLineParm(0) { RealLineGuid = new ATGuid(resource.ID) });
                }
            }
        }

        /// <summary>The type of the PBX; Unknown when there is no such PBX.</summary>
        public static ATTPBXType GetPBXType(ATGuid a_pbxGuid)
        {
            return ATTVirtualLineManager.Instance.GetPBXType(a_pbxGuid);
        }

        /// <summary>The name of the PBX; empty when there is no such PBX.</summary>
        public static string GetPBXName(ATGuid a_pbxGuid)
        {
            ATTPBXObjectSerial pbx = FindPBX(a_pbxGuid);
            return pbx == null ? string.Empty : pbx.Name ?? string.Empty;
        }

        /// <summary>The PBX types reached by TAPI, each with whether a PBX of the type is configured.</summary>
        public static System.Collections.Generic.List<System.Tuple<string, bool>> GetPBXTypeInfoTAPI()
        {
            IATTPBXManager manager = GetTelephonyConfigManager().PBXManager;
            var configured = new System.Collections.Generic.HashSet<ATTPBXType>(manager.Query(ATTPBXQueryParam.All, string.Empty).Cast<ATTPBXObjectSerial>().Select(p => p.PBXType));
            return GetPBXTypes(manager)
                .Where(t => manager.PBXTypeToPBXConfig(t) == ATTPBXConfig.DEFAULT || manager.PBXTypeToPBXConfig(t) == ATTPBXConfig.DEFAULT_USERPWD)
                .Select(t => System.Tuple.Create(t.ToString(), configured.Contains(t)))
                .ToList();
        }

        /// <summary>The PBX types a PBX can be created with (type number -> name); the FreeSWITCH, mobile, gateway and internal types only when asked for.</summary>
        public static System.Collections.Generic.List<System.Collections.DictionaryEntry> GetPBXTypeList(bool a_withFreeSwitch, bool a_withMobile, bool a_withGateway, bool a_withInternal)
        {
            return GetPBXTypes(GetTelephonyConfigManager().PBXManager)
                .Where(t =>
                {
                    var type = new CFGPBXDataType(t);
                    if (type.IsFreeSwitch)
                    {
                        return a_withFreeSwitch;
                    }

                    if (type.IsMXP)
                    {
                        return a_withMobile;
                    }

                    if (type.IsFreeSwitchGateway || t == ATTPBXType.Gateway_Atlas)
                    {
                        return a_withGateway;
                    }

                    if (t == ATTPBXType.PBX_TYPE_DEFAULT || t == ATTPBXType.PBX_TYPE_E3 || t == ATTPBXType.PBX_TYPE_MONITOR)
                    {
                        return a_withInternal;
                    }

                    return true;
                })
                .Select(t => new System.Collections.DictionaryEntry((int)t, t.ToString()))
                .ToList();
        }

        private const string MobileControlDeviceObjectType = "MobileControlDevice.ObjectType";
        private const string MobileControlDeviceFilterFulltext = "Filter.MobileControlDevices.Fulltext";

        private static IATVisualObject CreateMobileControlDeviceResource(string a_containerID, CALBEREL.Atlas.Telephony.Config.MXP.TMXPCertItem a_cert)
        {
            string user = string.Empty;
            try
            {
                user = CALBEREL.Atlas.User.ATUserManager.Instance.UserGetName(a_cert.ATUser, true, false);
            }
            catch (System.Exception)
            {
                // der Benutzer des Zertifikats existiert nicht mehr
            }

            return new ATVisualResource(user, GetPBXName(a_cert.ATPBX), a_containerID, a_cert.ATGuid.ToString(), MobileControlDeviceObjectType, ActionManagerTelConfig.Instance, a_cert.ATState);
        }

        private static System.Collections.Generic.IEnumerable<ATTPBXType> GetPBXTypes(IATTPBXManager a_manager)
        {
            var files = new System.Collections.ArrayList();
            return a_manager.PBXTypeList(ref files).Keys.Cast<ATTPBXType>().OrderBy(t => (int)t);
        }

        private static ATTPBXObjectSerial FindPBX(ATGuid a_pbxGuid)
        {
            return a_pbxGuid == null ? null : GetTelephonyConfigManager().PBXManager.Query(ATTPBXQueryParam.All, string.Empty).Cast<ATTPBXObjectSerial>().FirstOrDefault(p => p.Guid == a_pbxGuid);
        }

        private static string GetDialParamName(ATGuid a_dialParamGuid)
        {
            ATTDialParamObjectSerial dialParam = GetTelephonyConfigManager().DialParamManager.Query(ATTDialParamQueryParam.All, string.Empty).Cast<ATTDialParamObjectSerial>().FirstOrDefault(d => d.Guid == a_dialParamGuid);
            return dialParam == null ? string.Empty : dialParam.Name;
        }

        #endregion
    }
}
