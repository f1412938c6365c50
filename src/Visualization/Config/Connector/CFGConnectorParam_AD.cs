using System;

namespace CALBEREL.Atlas.Visualization.Config.Connector
{
    /// <summary>
    /// Connector parameters: selection in Active Directory (path and filter or security group)
    /// </summary>
    [Serializable]
    public class CFGConnectorParam_AD : ATVisualParamObject
    {
        #region ***   public attributes   ***

        /// <summary>
        /// ADs path of the security group; empty: ServerBase and ServerFilter apply
        /// </summary>
        public string SecurityGroup { get; set; }

        /// <summary>
        /// Only used when SecurityGroup is empty. With a security group, the stored value is always
        /// true.
        /// </summary>
        public bool Recursive { get; set; } = true;

        /// <summary>
        /// ADs path searched below
        /// </summary>
        public string ServerBase { get; set; }

        /// <summary>
        /// LDAP filter of the search
        /// </summary>
        public string ServerFilter { get; set; }

        #endregion
    }
}
