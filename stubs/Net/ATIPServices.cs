// Stand-in for the Atlas server: the IP services. They know this machine's names and addresses
// (read from its network adapters) and check end points by their form; no name is looked up and
// no address is called.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace CALBEREL.Atlas.Net
{
    public static class ATIPServices
    {
        /// <summary>
        /// Checks a host (IP address or host name) and a port: the address or name must be well formed
        /// and the port lie between 1 and 65535.
        /// </summary>
        public static bool IsValidIPEndpoint(string a_host, int a_port)
        {
            if (a_port < IPEndPoint.MinPort + 1 || a_port > IPEndPoint.MaxPort || string.IsNullOrWhiteSpace(a_host))
            {
                return false;
            }

            string host = a_host.Trim();
            if (host.StartsWith("[", StringComparison.Ordinal) && host.EndsWith("]", StringComparison.Ordinal))
            {
                host = host.Substring(1, host.Length - 2);
            }

            IPAddress address;
            if (IPAddress.TryParse(host, out address))
            {
                return true;
            }

            return Uri.CheckHostName(host) == UriHostNameType.Dns;
        }

        /// <summary>
        /// Tells whether the host name or address names this machine: one of its adapters' addresses,
        /// its host name or fully qualified name, or (unless a_excludeLoopback) a loopback address or
        /// "localhost". With a_onlyAddresses names never match; a_includeIPv6 also takes the IPv6
        /// addresses of the adapters. a_isMultiAdapter tells whether more than one adapter of this machine
        /// holds an address.
        /// </summary>
        public static bool IsLocalIPOrHost(string a_hostNameOrAddress, bool a_excludeLoopback, bool a_onlyAddresses, ref bool a_isMultiAdapter, bool a_includeIPv6)
        {
            List<KeyValuePair<string, IPAddress>> adapterAddresses = GetAdapterAddresses(a_includeIPv6);
            a_isMultiAdapter = adapterAddresses.Select(a => a.Key).Distinct().Count() > 1;

            if (string.IsNullOrWhiteSpace(a_hostNameOrAddress))
            {
                return false;
            }

            string host = a_hostNameOrAddress.Trim().TrimStart('[').TrimEnd(']');
            IPAddress address;
            if (IPAddress.TryParse(host, out address))
            {
                if (IPAddress.IsLoopback(address))
                {
                    return !a_excludeLoopback;
                }

                return adapterAddresses.Any(a => a.Value.Equals(address));
            }

            if (a_onlyAddresses)
            {
                return false;
            }

            if (string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase))
            {
                return !a_excludeLoopback;
            }

            return GetLocalHostNames().Any(n => string.Equals(n, host, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The addresses of this machine's working adapters (no loopback).</summary>
        public static List<IPAddress> GetLocalAddresses(bool a_includeIPv6)
        {
            return GetAdapterAddresses(a_includeIPv6).Select(a => a.Value).Distinct().ToList();
        }

        /// <summary>This machine's host name and, when it has a domain, its fully qualified name.</summary>
        public static List<string> GetLocalHostNames()
        {
            var names = new List<string>();
            string hostName = Dns.GetHostName();
            names.Add(hostName);
            string fqdn = GetLocalFQDN();
            if (!names.Contains(fqdn, StringComparer.OrdinalIgnoreCase))
            {
                names.Add(fqdn);
            }

            return names;
        }

        /// <summary>This machine's fully qualified name, read from its own IP settings.</summary>
        public static string GetLocalFQDN()
        {
            IPGlobalProperties properties = IPGlobalProperties.GetIPGlobalProperties();
            string hostName = string.IsNullOrEmpty(properties.HostName) ? Dns.GetHostName() : properties.HostName;
            string domainName = properties.DomainName;

            // Without a domain Linux reports "(none)".
            if (string.IsNullOrEmpty(domainName) || domainName == "(none)" || hostName.EndsWith("." + domainName, StringComparison.OrdinalIgnoreCase))
            {
                return hostName;
            }

            return hostName + "." + domainName;
        }

        /// <summary>The domain this machine belongs to (from its own IP settings), empty without one.</summary>
        public static string DomainName
        {
            get { return IPGlobalProperties.GetIPGlobalProperties().DomainName ?? string.Empty; }
        }

        /// <summary>Tells whether a program of this machine listens on the TCP port.</summary>
        public static bool IsTcpPortInUse(int a_port)
        {
            return IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Any(e => e.Port == a_port);
        }

        private static List<KeyValuePair<string, IPAddress>> GetAdapterAddresses(bool a_includeIPv6)
        {
            var result = new List<KeyValuePair<string, IPAddress>>();
            NetworkInterface[] adapters;
            try
            {
                adapters = NetworkInterface.GetAllNetworkInterfaces();
            }
            catch (NetworkInformationException)
            {
                return result;
            }

            foreach (NetworkInterface adapter in adapters)
            {
                if (adapter.OperationalStatus != OperationalStatus.Up || adapter.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                {
                    continue;
                }

                foreach (UnicastIPAddressInformation unicast in adapter.GetIPProperties().UnicastAddresses)
                {
                    IPAddress address = unicast.Address;
                    if (IPAddress.IsLoopback(address))
                    {
                        continue;
                    }

                    if (address.AddressFamily == AddressFamily.InterNetwork || (a_includeIPv6 && address.AddressFamily == AddressFamily.InterNetworkV6))
                    {
                        result.Add(new KeyValuePair<string, IPAddress>(adapter.Id, address));
                    }
                }
            }

            return result;
        }
    }
}
