using System;
using System.Collections.Generic;
using CALBEREL.Atlas.Telephony.Config;

namespace CALBEREL.Atlas.Visualization.Config.Connector
{
    /// <summary>
    /// Connector-Parameter: Leitungszuordnung über die Nebenstelle (Wählparameter, TK-Anlagen, Einstellungen)
    /// </summary>
    [Serializable]
    public class CFGConnectorParam_OptionsLineCreation : ATVisualParamObject
    {
        #region ***   constructor   ***

        public CFGConnectorParam_OptionsLineCreation ()
        {
        }

        public CFGConnectorParam_OptionsLineCreation (List<ATVisualListItem> a_dialParams, List<ATVisualListItem> a_pbx)
        {
            DialParams = a_dialParams ?? new List<ATVisualListItem>();
            PBX = a_pbx ?? new List<ATVisualListItem>();
        }

        #endregion

        #region ***   public attributes   ***

        /// <summary>
        /// Die Wählparameter zur Auswahl (Tag: Reihenfolge der Auswahl)
        /// </summary>
        public List<ATVisualListItem> DialParams { get; set; } = new List<ATVisualListItem>();

        /// <summary>
        /// Die TK-Anlagen zur Auswahl (Tag: Reihenfolge der Auswahl)
        /// </summary>
        public List<ATVisualListItem> PBX { get; set; } = new List<ATVisualListItem>();

        public ATTPBXAutoConfig PBXAutoConfig { get; set; }

        /// <summary>
        /// Weitere Flags der automatischen Einrichtung
        /// </summary>
        public int PBXAutoConfigExt { get; set; }

        #endregion
    }
}
