using System;

namespace CALBEREL.Atlas.Visualization.Config.Connector
{
    /// <summary>
    /// Connector-Parameter: Auswahl im Active Directory (Pfad und Filter oder Sicherheitsgruppe)
    /// </summary>
    [Serializable]
    public class CFGConnectorParam_AD : ATVisualParamObject
    {
        #region ***   public attributes   ***

        /// <summary>
        /// ADs-Pfad der Sicherheitsgruppe; leer: ServerBase und ServerFilter gelten
        /// </summary>
        public string SecurityGroup { get; set; }

        public bool Recursive { get; set; } = true;

        /// <summary>
        /// ADs-Pfad, unter dem gesucht wird
        /// </summary>
        public string ServerBase { get; set; }

        /// <summary>
        /// LDAP-Filter der Suche
        /// </summary>
        public string ServerFilter { get; set; }

        #endregion
    }
}
