using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Visualization.Config.User
{
    /// <summary>
    /// Parameter zum Verschieben eines oder mehrerer Benutzer
    /// </summary>
    [Serializable]
    public class CFGUserMove : ATVisualParamObject
    {
        /// <summary>
        /// Das Ziel (Standort oder Konfigurationsgruppe); die leere GUID, solange keines gewählt ist
        /// </summary>
        public string DestinationId { get; set; } = ATGuid.EmptyGuid().ToString();

        /// <summary>
        /// Der Pfad des Ziels, nach dem Verschieben gesetzt
        /// </summary>
        public string DestinationPath { get; set; }

        /// <summary>
        /// Die zu verschiebenden Benutzer
        /// </summary>
        public List<CFGBaseDirectoryObject> Users { get; set; } = new List<CFGBaseDirectoryObject>();
    }
}
