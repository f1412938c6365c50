using System;

namespace CALBEREL.Atlas.Visualization.Config
{
    /// <summary>
    /// Tells whether a host name or an IP address denotes this server
    /// </summary>
    [Serializable]
    public class CFGIPAddressInfo : ATVisualParamObject
    {
        /// <summary>
        /// All values are fixed here; the setters are private.
        /// </summary>
        public CFGIPAddressInfo(string a_hostNameOrAddress, bool a_isLocalHost, bool a_isMultiAdapter)
        {
            HostNameOrAddress = a_hostNameOrAddress;
            IsLocalHost = a_isLocalHost;
            IsMultiAdapter = a_isMultiAdapter;
        }

        public string HostNameOrAddress { get; private set; }

        /// <summary>
        /// The name or the address denotes this server
        /// </summary>
        public bool IsLocalHost { get; private set; }

        /// <summary>
        /// The server has more than one network adapter with an address
        /// </summary>
        public bool IsMultiAdapter { get; private set; }
    }
}
