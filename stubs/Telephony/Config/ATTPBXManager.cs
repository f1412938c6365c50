// Stand-in for the Atlas server: the PBXs of the telephony configuration, directory objects
// (class "calberelAtlasPBX") in the PBX container. A new PBX reports its lines: the stand-in's PBX
// takes them from the host's settings ("ATTPBXManager.Lines": "CallNumber=Name;...").
using System;
using System.Collections;
using System.Linq;
using CALBEREL.Atlas.Directory;

namespace CALBEREL.Atlas.Telephony.Config
{
    public class ATTPBXManager : IATTPBXManager
    {
        public const string ObjectClass = "calberelAtlasPBX";

        public static readonly ATGuid ContainerPBXGuid = new ATGuid("00000000-0000-0000-0000-000000000280");

        public static ATTPBXManager Instance { get; } = new ATTPBXManager();

        private ATTPBXManager()
        {
            if (!ATDirectoryServices.ObjectExists(ContainerPBXGuid))
            {
                ATDirectoryServices.CreateContainer(ContainerPBXGuid, ATDirectoryServices.ContainerRootGuid, "PBX");
            }
        }

        public ArrayList Query(ATTPBXQueryParam a_queryParam, string a_query)
        {
            var result = new ArrayList();
            foreach (ATTPBXObjectSerial pbx in ATDirectoryServices.GetChildObjects(ContainerPBXGuid, null, new[] { ObjectClass }, false)
                .Select(o => ((ATTPBXObjectSerial)o.Data).Clone())
                .OrderBy(p => p.Name, StringComparer.CurrentCultureIgnoreCase))
            {
                bool selected;
                switch (a_queryParam)
                {
                    case ATTPBXQueryParam.EnableAll:
                        selected = pbx.Enabled;
                        break;
                    case ATTPBXQueryParam.Code:
                        selected = ((int)pbx.Code).ToString() == (a_query ?? string.Empty).Trim();
                        break;
                    case ATTPBXQueryParam.PBXGatewaysSyncEnabled:
                        int feature;
                        selected = pbx.Enabled && pbx.PBXType == ATTPBXType.FreeSwitch
                            && int.TryParse(a_query, out feature) && CALBEREL.Atlas.Config.ATInstallation.HasFeature((CALBEREL.Atlas.Config.ATInstallationFeatures)feature);
                        break;
                    case ATTPBXQueryParam.PBX_BY_TYPE:
                        selected = ((int)pbx.PBXType).ToString() == (a_query ?? string.Empty).Trim();
                        break;
                    case ATTPBXQueryParam.Name:
                        selected = (pbx.Name ?? string.Empty).IndexOf(a_query ?? string.Empty, StringComparison.CurrentCultureIgnoreCase) >= 0;
                        break;
                    default:
                        selected = true;
                        break;
                }

                if (selected)
                {
                    result.Add(pbx);
                }
            }

            return result;
        }

        public Hashtable PBXTypeList(ref ArrayList a_pbxFileList)
        {
            var result = new Hashtable();
            a_pbxFileList = a_pbxFileList ?? new ArrayList();
            foreach (ATTPBXType type in Enum.GetValues(typeof(ATTPBXType)))
            {
                if (type == ATTPBXType.Unknown || type == ATTPBXType.ATTMessageBank)
                {
                    continue;
                }

                result[type] = type.ToString();
                a_pbxFileList.Add(type + ".xml");
            }

            return result;
        }

        public ATTPBXConfig PBXTypeToPBXConfig(ATTPBXType a_pbxType)
        {
            switch (a_pbxType)
            {
                case ATTPBXType.OpenScape4000:
                case ATTPBXType.OpenStage:
                case ATTPBXType.Gateway_Atlas:
                    return ATTPBXConfig.DEFAULT_USERPWD;
                case ATTPBXType.ipPBXAster:
                case ATTPBXType.ipPBXAsteriskLauder:
                case ATTPBXType.FreeSwitch:
                case ATTPBXType.CtsFreeSwitch:
                case ATTPBXType.CtsFreeSwitchMxp:
                case ATTPBXType.CtsFreeSwitchGateway:
                    return ATTPBXConfig.GENSIPTelephony;
                case ATTPBXType.AvayaDMCC:
                    return ATTPBXConfig.AVAYA_DMCC;
                case ATTPBXType.BroadWorksDLAN:
                    return ATTPBXConfig.BROADWORKS_DLAN;
                case ATTPBXType.Cisco:
                    return ATTPBXConfig.CISCO;
                case ATTPBXType.TelesC5:
                    return ATTPBXConfig.TELES_C5;
                default:
                    return ATTPBXConfig.DEFAULT;
            }
        }

        public ATTPBXObjectSerial GetNew()
        {
            return new ATTPBXObjectSerial { DialParamGuid = ATTDialParamManager.DefaultDialParamGuid };
        }

        public void Create(ref ATTPBXObjectSerial a_pbx)
        {
            if (a_pbx == null)
            {
                throw new ArgumentNullException("a_pbx");
            }

            if (a_pbx.Guid == null || a_pbx.Guid.IsEmptyGuid)
            {
                a_pbx.Guid = ATGuid.NewGuid();
            }

            Validate(a_pbx);
            a_pbx.ModifyTimeStamp = DateTime.Now;
            ATDirectoryServices.WriteObject(new ATDirectoryObject(a_pbx.Guid, ContainerPBXGuid, ObjectClass)
            {
                Name = a_pbx.Name,
                Description = a_pbx.Description,
                Data = a_pbx.Clone(),
            });
            foreach (string[] line in CALBEREL.Atlas.Config.ATAppSettings.Get("ATTPBXManager.Lines", string.Empty)
                .Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Split(new[] { '=' }, 2)))
            {
                ATTPBXLineManager.Instance.Create(new ATTPBXLineObjectSerial { Guid = ATGuid.NewGuid(), PBXGuid = a_pbx.Guid, LineAddress = line[0].Trim(), Name = line[line.Length - 1].Trim() });
            }
        }

        /// <summary>A switched-on PBX needs the address its type is reached by.</summary>
        private void Validate(ATTPBXObjectSerial a_pbx)
        {
            if (string.IsNullOrWhiteSpace(a_pbx.Name))
            {
                throw new ATTConfigException("The PBX needs a name.");
            }

            if (!a_pbx.Enabled)
            {
                return;
            }

            string value;
            switch (PBXTypeToPBXConfig(a_pbx.PBXType))
            {
                case ATTPBXConfig.GENSIPTelephony:
                    if (string.IsNullOrWhiteSpace(a_pbx.HostIPAddress))
                    {
                        throw new ATTConfigException("The PBX needs a <SIP URI>.");
                    }

                    break;
                case ATTPBXConfig.CISCO:
                case ATTPBXConfig.TELES_C5:
                    if (!a_pbx.VarConfig.TryGetValue("SIPProxyHost", out value) || string.IsNullOrWhiteSpace(value))
                    {
                        throw new ATTConfigException("The PBX needs the <Host> of its SIP proxy.");
                    }

                    break;
                case ATTPBXConfig.BROADWORKS_DLAN:
                    break;
                default:
                    if (string.IsNullOrWhiteSpace(a_pbx.HostIPAddress))
                    {
                        throw new ATTConfigException("The PBX needs a <Host>.");
                    }

                    break;
            }
        }

        public void Delete(ATGuid a_pbxGuid)
        {
            ATDirectoryObject entry = ATDirectoryServices.FindObject(a_pbxGuid);
            if (entry != null && entry.IsOfClass(ObjectClass))
            {
                ATDirectoryServices.DeleteObject(a_pbxGuid);
            }
        }
    }
}
