using System;
using CALBEREL.Atlas.Visualization;

namespace CALBEREL.Atlas.Visualization.Config.Graph
{
    /// <summary>
    /// Parameter der allgemeinen Microsoft-Graph-Einstellungen
    /// </summary>
    [Serializable]
    public class CFGGraphSettings : ATVisualParamObject
    {
        #region Public properties
        public string Domain { get; set; }

        /// <summary>
        /// Der Server nimmt Änderungsbenachrichtigungen von Microsoft Graph entgegen
        /// </summary>
        public bool NotificationsActivated { get; set; }

        /// <summary>
        /// Öffentliche URL, an die Microsoft Graph die Benachrichtigungen sendet
        /// </summary>
        public string NotificationsUrl { get; set; }

        public string NotificationsListenerHost { get; set; }

        public int NotificationsListenerPort { get; set; }
        #endregion Public properties
    }
}
