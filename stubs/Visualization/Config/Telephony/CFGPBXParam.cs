// Stand-in for the Atlas server: the parameter of the telephony module's "new PBX" (PBX.ActionIdNew)
// with the settings of each kind of PBX; the kind the PBX type needs is taken.
using System;

namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
    [Serializable]
    public class CFGPBXParam : ATVisualParamObject
    {
        public string Name { get; set; }

        /// <summary>The PBX type (ATTPBXType as number).</summary>
        public int PbxType { get; set; }

        public ATGuid DialParam { get; set; } = ATGuid.EmptyGuid();

        public bool Inactive { get; set; }

        public string HostIPAddress { get; set; }

        public int Port { get; set; }

        public string HostSIPURI { get; set; }

        public string AlcatelHost { get; set; }

        public int AlcatelPort { get; set; }

        public string AvayaHost { get; set; }

        public int AvayaPort { get; set; }

        public string AvayaUser { get; set; }

        public string AvayaPwd { get; set; }

        public string AvayaSwitchName { get; set; }

        public string CiscoSIPProxyHost { get; set; }

        public int CiscoSIPProxyPort { get; set; }

        public string CiscoAXLHost { get; set; }

        public string CiscoAXLUser { get; set; }

        public string CiscoAXLPwd { get; set; }

        public bool CiscoAXLSSL { get; set; }

        public string TCPUserPwdHost { get; set; }

        public int TCPUserPwdPort { get; set; }

        public string TCPUserPwdUser { get; set; }

        public string TCPUserPwdPwd { get; set; }

        public string TelesC5SIPProxyHost { get; set; }

        public int TelesC5SIPProxyPort { get; set; }

        public bool TelesC5SIPProxySecure { get; set; }

        public string TelesC5SIPAuthenticateUser { get; set; }

        public string TelesC5SIPAuthenticatePwd { get; set; }
    }
}
