// Stand-in for the Atlas server: "PBX.ActionIdNew" of the telephony module's PBX container: creates
// a PBX in the telephony configuration with the settings its type needs.
using System;
using CALBEREL.Atlas.Telephony.Config;

namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
    internal class ActionPBXNew : ATVisualAction
    {
        public override string ActionID => "PBX.ActionIdNew";

        public override string DisplayName => "New PBX";

        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            return new CFGPBXParam { DialParam = new ATGuid(ATTDialParamManager.DefaultDialParamGuid) };
        }

        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            var param = a_param as CFGPBXParam;
            if (param == null || string.IsNullOrWhiteSpace(param.Name))
            {
                return new ATVisualActionResultError(new ATVisualParamObjectError("The PBX needs a name."));
            }

            try
            {
                IATTPBXManager manager = ConfigVisTelephonyServices.GetTelephonyConfigManager().PBXManager;
                ATTPBXObjectSerial pbx = manager.GetNew();
                pbx.Name = param.Name.Trim();
                pbx.PBXType = (ATTPBXType)param.PbxType;
                pbx.Enabled = !param.Inactive;
                pbx.DialParamGuid = param.DialParam == null || param.DialParam.IsEmptyGuid ? pbx.DialParamGuid : new ATGuid(param.DialParam);

                switch (manager.PBXTypeToPBXConfig(pbx.PBXType))
                {
                    case ATTPBXConfig.GENSIPTelephony:
                        pbx.HostIPAddress = param.HostSIPURI;
                        pbx.Port = param.Port;
                        break;
                    case ATTPBXConfig.AVAYA_DMCC:
                        var avaya = new ATTConfigPBX.AvayaDMCC(pbx) { HostIPAddress = param.AvayaHost, Port = param.AvayaPort, AvayaUser = param.AvayaUser, AvayaPwd = param.AvayaPwd, AvayaSwitchName = param.AvayaSwitchName };
                        avaya.Detach();
                        break;
                    case ATTPBXConfig.CISCO:
                        var cisco = new ATTConfigPBX.Cisco(pbx) { SIPProxyHost = param.CiscoSIPProxyHost, SIPProxyPort = param.CiscoSIPProxyPort.ToString(), AXLHost = param.CiscoAXLHost, AXLUser = param.CiscoAXLUser, AXLPwd = param.CiscoAXLPwd, AXLSSL = param.CiscoAXLSSL };
                        cisco.Detach();
                        break;
                    case ATTPBXConfig.TELES_C5:
                        var teles = new ATTConfigPBX.TelesC5(pbx) { SIPProxyHost = param.TelesC5SIPProxyHost, SIPProxyPort = param.TelesC5SIPProxyPort.ToString(), SIPProxySecure = param.TelesC5SIPProxySecure, SIPAuthenticateUser = param.TelesC5SIPAuthenticateUser, SIPAuthenticatePwd = param.TelesC5SIPAuthenticatePwd };
                        teles.Detach();
                        break;
                    case ATTPBXConfig.DEFAULT_USERPWD:
                        var userPwd = new ATTConfigPBX.DefaultUserPwd(pbx) { HostIPAddress = param.TCPUserPwdHost, Port = param.TCPUserPwdPort, User = param.TCPUserPwdUser, Pwd = param.TCPUserPwdPwd };
                        userPwd.Detach();
                        break;
                    default:
                        pbx.HostIPAddress = param.HostIPAddress;
                        pbx.Port = param.Port;
                        break;
                }

                manager.Create(ref pbx);
                return new ATVisualActionResultOk(param);
            }
            catch (Exception e)
            {
                return new ATVisualActionResultError(new ATVisualParamObjectError(e.Message));
            }
        }

        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            return new ATVisualActionInfo(ActionID, DisplayName);
        }
    }
}
