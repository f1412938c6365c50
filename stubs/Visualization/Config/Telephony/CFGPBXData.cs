// Stand-in for the Atlas server: the list data of a PBX (type, dial parameters, endpoints and
// state), as the PBX listings of the telephony configuration carry it.
using System;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.Telephony.Config;

namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
    [Serializable]
    public class CFGPBXData
    {
        private readonly Dictionary<CFGPBXDataEndpointType, Tuple<string, int>> m_endpoints = new Dictionary<CFGPBXDataEndpointType, Tuple<string, int>>();

        public CFGPBXData(ATTPBXObjectSerial a_pbx, string a_dialParam)
        {
            Type = new CFGPBXDataType(a_pbx.PBXType);
            DialParam = a_dialParam ?? string.Empty;
            if (!string.IsNullOrEmpty(a_pbx.HostIPAddress))
            {
                m_endpoints[CFGPBXDataEndpointType.Host] = Tuple.Create(a_pbx.HostIPAddress, a_pbx.Port);
            }

            string value;
            if (a_pbx.VarConfig.TryGetValue("SIPProxyHost", out value) && !string.IsNullOrEmpty(value))
            {
                string port;
                int portNumber;
                a_pbx.VarConfig.TryGetValue("SIPProxyPort", out port);
                m_endpoints[CFGPBXDataEndpointType.SIP] = Tuple.Create(value, int.TryParse(port, out portNumber) ? portNumber : 0);
            }

            if (a_pbx.VarConfig.TryGetValue("AXLHost", out value) && !string.IsNullOrEmpty(value))
            {
                m_endpoints[CFGPBXDataEndpointType.Administration] = Tuple.Create(value, 0);
            }
        }

        public CFGPBXDataType Type { get; private set; }

        /// <summary>The name of the PBX's dial parameter set.</summary>
        public string DialParam { get; private set; }

        /// <summary>The PBX's state, filled in by ConfigVisTelephonyServices.UpdatePBXState; null before.</summary>
        public object StateInfo { get; set; }

        /// <summary>The hosts of the endpoints of the types, with their ports ("host:port") when a_withPorts.</summary>
        public List<string> GetEndpointsHostsAndPorts(bool a_withPorts, CFGPBXDataEndpointType[] a_endpointTypes)
        {
            return m_endpoints.Where(e => a_endpointTypes == null || a_endpointTypes.Contains(e.Key))
                .Select(e => a_withPorts && e.Value.Item2 > 0 ? e.Value.Item1 + ":" + e.Value.Item2 : e.Value.Item1)
                .ToList();
        }
    }
}
