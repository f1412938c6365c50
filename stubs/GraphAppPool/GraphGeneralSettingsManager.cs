// Stand-in for the Atlas server: the general Microsoft Graph settings, one row of the EF data
// model's Graph settings table (in memory).
using System;
using System.Linq;
using CALBEREL.Atlas.Data;
using CALBEREL.Atlas.EfDataModel;

namespace CALBEREL.Atlas.GraphAppPool
{
    public class GraphGeneralSettingsManager : IGraphGeneralSettingsManager
    {
        private readonly object m_lock = new object();

        public static GraphGeneralSettingsManager Instance { get; } = new GraphGeneralSettingsManager();

        private GraphGeneralSettingsManager()
        {
        }

        public GraphSettings GetGraphSettings()
        {
            using (EfDbContext context = CreateContext())
            {
                EfGraphSettings row = context.DsGraphSettings.FirstOrDefault();
                return row == null ? null : new GraphSettings
                {
                    WebhookListenerActivated = row.NotificationsActivated,
                    NotificationUrl = row.NotificationsUrl,
                    WebhookListenerHost = row.NotificationsListenerHost,
                    WebhookListenerPort = row.NotificationsListenerPort,
                    Domain = row.Domain,
                };
            }
        }

        /// <summary>Replaces the stored settings; active notifications need an http(s) URL and a port.</summary>
        public void SetGraphSettings(EfGraphSettings a_settings)
        {
            if (a_settings == null)
            {
                throw new ArgumentNullException(nameof(a_settings));
            }

            if (a_settings.NotificationsListenerPort < 0 || a_settings.NotificationsListenerPort > 65535)
            {
                throw new ArgumentException(string.Format("The listener port {0} is not a TCP port.", a_settings.NotificationsListenerPort));
            }

            if (a_settings.NotificationsActivated)
            {
                Uri url;
                if (!Uri.TryCreate(a_settings.NotificationsUrl ?? string.Empty, UriKind.Absolute, out url) || (url.Scheme != Uri.UriSchemeHttps && url.Scheme != Uri.UriSchemeHttp))
                {
                    throw new ArgumentException(string.Format("The notification URL '{0}' is not an http(s) address.", a_settings.NotificationsUrl));
                }

                if (a_settings.NotificationsListenerPort == 0)
                {
                    throw new ArgumentException("Notifications need a listener port.");
                }
            }

            lock (m_lock)
            {
                using (EfDbContext context = CreateContext())
                {
                    foreach (EfGraphSettings row in context.DsGraphSettings.ToList())
                    {
                        context.DsGraphSettings.Remove(row);
                    }

                    context.DsGraphSettings.Add(new EfGraphSettings
                    {
                        Id = Guid.NewGuid(),
                        NotificationsActivated = a_settings.NotificationsActivated,
                        NotificationsUrl = a_settings.NotificationsUrl,
                        NotificationsListenerHost = a_settings.NotificationsListenerHost,
                        NotificationsListenerPort = a_settings.NotificationsListenerPort,
                        Domain = a_settings.Domain,
                    });
                    context.SaveChanges();
                }
            }
        }

        private static EfDbContext CreateContext()
        {
            return EfDbContext.Create(ATDataServices.GetDBConnection(ATDataServices.DB_CONNECTION_NAME_MAIN), false);
        }
    }
}
