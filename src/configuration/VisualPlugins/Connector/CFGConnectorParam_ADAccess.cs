using System;
using CALBEREL.Atlas.AD;

namespace CALBEREL.Atlas.Visualization.Config.Connector
{
    /// <summary>
    /// Connector-Parameter: Zugang zum Active Directory
    /// </summary>
    [Serializable]
    public class CFGConnectorParam_ADAccess : ATVisualParamObject
    {
        #region ***   public attributes   ***

        public ATADAccessTypes AccessType { get; set; } = ATADAccessTypes.DomainLocal;

        /// <summary>
        /// Server oder Domäne, an die gebunden wird ("server:port")
        /// </summary>
        public string Binding { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        #endregion
    }
}
