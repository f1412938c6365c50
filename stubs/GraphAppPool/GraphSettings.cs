// Stand-in for the Atlas server: the general Microsoft Graph settings as the settings manager hands them out.
using System;

namespace CALBEREL.Atlas.GraphAppPool
{
    [Serializable]
    public class GraphSettings
    {
        /// <summary>The server listens for Graph change notifications (webhooks).</summary>
        public bool WebhookListenerActivated { get; set; }

        /// <summary>The public URL Microsoft Graph sends the notifications to.</summary>
        public string NotificationUrl { get; set; }

        public string WebhookListenerHost { get; set; }

        public int WebhookListenerPort { get; set; }

        public string Domain { get; set; }
    }
}
