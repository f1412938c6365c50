using System;
using CALBEREL.Atlas.AD;

namespace CALBEREL.Atlas.Visualization.Config.Connector
{
    /// <summary>
    /// Connector parameters: access to Active Directory
    /// </summary>
    [Serializable]
    public class CFGConnectorParam_ADAccess : ATVisualParamObject
    {
        #region ***   public attributes   ***

        /// <summary>
        /// When a connector is read, this is derived from the stored catalog, the server name and
        /// the BindToServer slot.
        /// </summary>
        public ATADAccessTypes AccessType { get; set; } = ATADAccessTypes.DomainLocal;

        /// <summary>
        /// Server or domain to bind to ("server:port")
        /// </summary>
        public string Binding { get; set; }

        /// <summary>
        /// Username and Password are kept in the connector's config string slots as entered.
        /// </summary>
        public string Username { get; set; }

        public string Password { get; set; }

        #endregion
    }
}
