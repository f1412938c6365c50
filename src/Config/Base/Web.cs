using System.Net;

namespace CALBEREL.Atlas.Config.Base
{
    /// <summary>
    /// Zugriff auf die Web-Dienste des Servers
    /// </summary>
    public static class Web
    {
        /// <summary>
        /// Beispiel der Adresse, unter der Smartphones das UC-Web dieses Servers erreichen
        /// </summary>
        public static string UCWebSmartphoneURLExample
        {
            // Only the local host name, lowercased, is inserted; no domain suffix or port is
            // added.
            get { return string.Format("https://{0}/ucweb/smartphone", Dns.GetHostName().ToLowerInvariant()); }
        }
    }
}
