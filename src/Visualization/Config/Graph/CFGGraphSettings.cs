using System;
using CALBEREL.Atlas.Visualization;

namespace CALBEREL.Atlas.Visualization.Config.Graph
{
    /// <summary>
    /// Parameters of the general Microsoft Graph settings
    /// </summary>
    [Serializable]
    public class CFGGraphSettings : ATVisualParamObject
    {
        #region Public properties
        public string Domain { get; set; }

        /// <summary>
        /// The server accepts change notifications from Microsoft Graph
        /// </summary>
        public bool NotificationsActivated { get; set; }

        /// <summary>
        /// Public URL that Microsoft Graph sends the notifications to
        /// </summary>
        public string NotificationsUrl { get; set; }

        /// <summary>
        /// Host and port of the local listener, separate from the public NotificationsUrl; no range
        /// check is made on the port here.
        /// </summary>
        public string NotificationsListenerHost { get; set; }

        public int NotificationsListenerPort { get; set; }
        #endregion Public properties
    }
}
