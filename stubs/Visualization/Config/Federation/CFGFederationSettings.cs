// Stand-in for the Atlas server: the federation settings, as the federation settings manager
// loads and saves them and the admin client edits them.
using System;
using System.Collections.Generic;
using CALBEREL.Atlas.Federation;

namespace CALBEREL.Atlas.Visualization.Config.Federation
{
    [Serializable]
    public class CFGFederationSettings : ATVisualParamObject
    {
        /// <summary>What the client asks of ActionFederationSettings: 1 save, 4 check the certificate.</summary>
        public int ActionType { get; set; }

        /// <summary>The names and addresses of this machine that the module can listen on.</summary>
        public List<string> LocalhostAddressList { get; set; } = new List<string>();

        public string LocalhostAddress { get; set; }

        public int LocalhostPort { get; set; }

        public string LocalFQDN { get; set; }

        public string LocalhostProtocol { get; set; }

        public string CertificateThumbprint { get; set; }

        public List<ATCertificate> CertificateList { get; set; } = new List<ATCertificate>();

        public bool FederationActivation { get; set; }

        public bool OpenFederationActivation { get; set; }

        public bool StaticRouteActivation { get; set; }

        /// <summary>The peers reached by static routes.</summary>
        public List<CFGEndPoint> RemoteAddressList { get; set; } = new List<CFGEndPoint>();

        public CFGEndPoint SelectedRemoteHost { get; set; }

        /// <summary>The module's state: code, text and details.</summary>
        public Tuple<int, string, string> State { get; set; }
    }
}
