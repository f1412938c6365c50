// Stand-in for the Atlas server: the federation module's settings manager. It keeps the settings
// in memory and the static routes in the end points table; the module's state is worked out from
// them and from this machine's certificate store. No federation peer is called.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using CALBEREL.Atlas.Data;
using CALBEREL.Atlas.EfDataModel;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Net;
using CALBEREL.Atlas.Visualization.Config.Federation;

namespace CALBEREL.Atlas.Federation
{
    [ATHostObject("FederationSettingsManager")]
    public class FederationSettingsManager : IFederationSettingsManager
    {
        public const int StateStopped = 0;
        public const int StateRunning = 1;
        public const int StateError = 2;

        /// <summary>The XMPP server-to-server port, where the module listens unless another is set.</summary>
        public const int DefaultPort = 5269;

        public const string DefaultProtocol = "TLS";

        private readonly object m_lock = new object();
        private bool m_changingDomain;

        private string m_localhostAddress = string.Empty;
        private int m_localhostPort = DefaultPort;
        private string m_localFQDN;
        private string m_localhostProtocol = DefaultProtocol;
        private string m_certificateThumbprint = string.Empty;
        private bool m_federationActivation;
        private bool m_openFederationActivation;
        private bool m_staticRouteActivation;

        public static FederationSettingsManager Instance { get; } = new FederationSettingsManager();

        private FederationSettingsManager()
        {
        }

        public Tuple<int, string, List<string>> State
        {
            get
            {
                CFGFederationSettings settings = Load();
                if (!settings.FederationActivation)
                {
                    return new Tuple<int, string, List<string>>(StateStopped, "Stopped", new List<string> { "The federation is not activated." });
                }

                var errors = new List<string>();
                string localHost = string.IsNullOrWhiteSpace(settings.LocalhostAddress) ? settings.LocalFQDN : settings.LocalhostAddress;
                if (!ATIPServices.IsValidIPEndpoint(localHost, settings.LocalhostPort))
                {
                    errors.Add(string.Format("The local end point {0}:{1} is not valid.", localHost, settings.LocalhostPort));
                }

                Tuple<bool, string> certificate = ValidateCertificate(settings);
                if (!certificate.Item1)
                {
                    errors.Add(certificate.Item2);
                }

                if (errors.Count > 0)
                {
                    return new Tuple<int, string, List<string>>(StateError, "Error", errors);
                }

                var details = new List<string>
                {
                    string.Format("Listening on {0}:{1} ({2})", localHost, settings.LocalhostPort, settings.LocalhostProtocol),
                    "Open federation: " + (settings.OpenFederationActivation ? "on" : "off"),
                    "Static routes: " + (settings.StaticRouteActivation ? settings.RemoteAddressList.Count.ToString() : "off"),
                };
                if (settings.StaticRouteActivation)
                {
                    details.AddRange(settings.RemoteAddressList.Select(e => "  " + e));
                }

                return new Tuple<int, string, List<string>>(StateRunning, "Running", details);
            }
        }

        public CFGFederationSettings Load()
        {
            var settings = new CFGFederationSettings();
            lock (m_lock)
            {
                settings.LocalhostAddress = m_localhostAddress;
                settings.LocalhostPort = m_localhostPort;
                settings.LocalFQDN = string.IsNullOrWhiteSpace(m_localFQDN) ? ATIPServices.GetLocalFQDN() : m_localFQDN;
                settings.LocalhostProtocol = m_localhostProtocol;
                settings.CertificateThumbprint = m_certificateThumbprint;
                settings.FederationActivation = m_federationActivation;
                settings.OpenFederationActivation = m_openFederationActivation;
                settings.StaticRouteActivation = m_staticRouteActivation;
            }

            settings.LocalhostAddressList = ATIPServices.GetLocalHostNames()
                .Concat(ATIPServices.GetLocalAddresses(true).Select(a => a.ToString()))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();

            using (EfDbContext context = EfDbContext.Create(ATDataServices.GetDBConnection(ATDataServices.DB_CONNECTION_NAME_MAIN), true))
            {
                foreach (EfEndPoints row in context.DsEndPoints.OrderBy(e => e.HostName, StringComparer.OrdinalIgnoreCase))
                {
                    var endPoint = new CFGEndPoint
                    {
                        ID = row.ID,
                        RemoteHostName = row.HostName,
                        RemoteHostAddress = row.IP,
                        RemoteHostPort = row.Port,
                        RemoteHostProtocol = row.Protocol,
                    };
                    endPoint.AddChangeListener();
                    settings.RemoteAddressList.Add(endPoint);
                }
            }

            return settings;
        }

        public void Save(CFGFederationSettings a_settings)
        {
            if (a_settings == null)
            {
                throw new ArgumentNullException("a_settings");
            }

            List<CFGEndPoint> endPoints = (a_settings.RemoteAddressList ?? new List<CFGEndPoint>()).Where(e => e != null).ToList();
            if (a_settings.FederationActivation)
            {
                string localHost = string.IsNullOrWhiteSpace(a_settings.LocalhostAddress) ? a_settings.LocalFQDN : a_settings.LocalhostAddress;
                if (!ATIPServices.IsValidIPEndpoint(localHost, a_settings.LocalhostPort))
                {
                    throw new ArgumentException(string.Format("The local end point {0}:{1} is not valid.", localHost, a_settings.LocalhostPort));
                }
            }

            foreach (CFGEndPoint endPoint in endPoints)
            {
                string host = string.IsNullOrWhiteSpace(endPoint.RemoteHostAddress) ? endPoint.RemoteHostName : endPoint.RemoteHostAddress;
                if (!ATIPServices.IsValidIPEndpoint(host, endPoint.RemoteHostPort))
                {
                    throw new ArgumentException(string.Format("The remote end point {0}:{1} is not valid.", host, endPoint.RemoteHostPort));
                }
            }

            lock (m_lock)
            {
                if (m_changingDomain)
                {
                    throw new InvalidOperationException("The XMPP domain is being changed; the federation settings cannot be saved now.");
                }

                m_localhostAddress = a_settings.LocalhostAddress ?? string.Empty;
                m_localhostPort = a_settings.LocalhostPort;
                m_localFQDN = a_settings.LocalFQDN;
                m_localhostProtocol = string.IsNullOrWhiteSpace(a_settings.LocalhostProtocol) ? DefaultProtocol : a_settings.LocalhostProtocol;
                m_certificateThumbprint = a_settings.CertificateThumbprint ?? string.Empty;
                m_federationActivation = a_settings.FederationActivation;
                m_openFederationActivation = a_settings.OpenFederationActivation;
                m_staticRouteActivation = a_settings.StaticRouteActivation;

                using (EfDbContext context = EfDbContext.Create(ATDataServices.GetDBConnection(ATDataServices.DB_CONNECTION_NAME_MAIN), true))
                {
                    foreach (EfEndPoints row in context.DsEndPoints)
                    {
                        context.DsEndPoints.Remove(row);
                    }

                    foreach (CFGEndPoint endPoint in endPoints)
                    {
                        context.DsEndPoints.Add(new EfEndPoints
                        {
                            ID = endPoint.ID == Guid.Empty ? Guid.NewGuid() : endPoint.ID,
                            HostName = endPoint.RemoteHostName,
                            IP = endPoint.RemoteHostAddress,
                            Port = endPoint.RemoteHostPort,
                            Protocol = string.IsNullOrWhiteSpace(endPoint.RemoteHostProtocol) ? DefaultProtocol : endPoint.RemoteHostProtocol,
                        });
                    }

                    context.SaveChanges();
                }
            }
        }

        public Tuple<bool, string> ValidateCertificate(CFGFederationSettings a_settings)
        {
            string thumbprint = a_settings == null ? null : a_settings.CertificateThumbprint;
            if (string.IsNullOrWhiteSpace(thumbprint))
            {
                return new Tuple<bool, string>(false, "No certificate is chosen.");
            }

            thumbprint = thumbprint.Replace(" ", string.Empty);
            X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            try
            {
                store.Open(OpenFlags.ReadOnly);
                X509Certificate2 certificate = store.Certificates.Cast<X509Certificate2>()
                    .FirstOrDefault(c => string.Equals(c.Thumbprint, thumbprint, StringComparison.OrdinalIgnoreCase));
                if (certificate == null)
                {
                    return new Tuple<bool, string>(false, string.Format("The certificate {0} is not in the computer's personal store.", thumbprint));
                }

                DateTime now = DateTime.Now;
                if (certificate.NotBefore > now || certificate.NotAfter < now)
                {
                    return new Tuple<bool, string>(false, string.Format("The certificate {0} is valid only from {1} to {2}.", thumbprint, certificate.NotBefore, certificate.NotAfter));
                }

                if (!certificate.HasPrivateKey)
                {
                    return new Tuple<bool, string>(false, string.Format("The certificate {0} has no private key.", thumbprint));
                }

                return new Tuple<bool, string>(true, string.Empty);
            }
            catch (Exception e)
            {
                return new Tuple<bool, string>(false, e.Message);
            }
            finally
            {
                store.Close();
            }
        }

        public void StartChangingDomain()
        {
            lock (m_lock)
            {
                if (m_changingDomain)
                {
                    throw new InvalidOperationException("Another administrator is changing the XMPP domain.");
                }

                m_changingDomain = true;
            }
        }

        public void FinishChangingDomain()
        {
            lock (m_lock)
            {
                m_changingDomain = false;
            }
        }
    }
}
