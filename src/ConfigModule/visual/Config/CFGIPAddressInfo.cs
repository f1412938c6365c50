using System;

namespace CALBEREL.Atlas.Visualization.Config
{
    /// <summary>
    /// Auskunft, ob ein Hostname oder eine IP-Adresse diesen Server bezeichnet
    /// </summary>
    [Serializable]
    public class CFGIPAddressInfo : ATVisualParamObject
    {
        public CFGIPAddressInfo(string a_hostNameOrAddress, bool a_isLocalHost, bool a_isMultiAdapter)
        {
            HostNameOrAddress = a_hostNameOrAddress;
            IsLocalHost = a_isLocalHost;
            IsMultiAdapter = a_isMultiAdapter;
        }

        public string HostNameOrAddress { get; private set; }

        /// <summary>
        /// Der Name oder die Adresse bezeichnet diesen Server
        /// </summary>
        public bool IsLocalHost { get; private set; }

        /// <summary>
        /// Der Server hat mehr als einen Netzwerkadapter mit Adresse
        /// </summary>
        public bool IsMultiAdapter { get; private set; }
    }
}
