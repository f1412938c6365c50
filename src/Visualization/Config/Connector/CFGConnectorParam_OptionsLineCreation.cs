using System;
using System.Collections.Generic;
using CALBEREL.Atlas.Telephony.Config;

namespace CALBEREL.Atlas.Visualization.Config.Connector
{
    /// <summary>
    /// Connector parameters: line assignment by the extension (dial parameters, PBXs, settings)
    /// </summary>
    [Serializable]
    public class CFGConnectorParam_OptionsLineCreation : ATVisualParamObject
    {
        #region ***   constructor   ***

        public CFGConnectorParam_OptionsLineCreation ()
        {
        }

        /// <summary>
        /// Null lists become empty ones, so callers can search them without null checks.
        /// </summary>
        public CFGConnectorParam_OptionsLineCreation (List<ATVisualListItem> a_dialParams, List<ATVisualListItem> a_pbx)
        {
            DialParams = a_dialParams ?? new List<ATVisualListItem>();
            PBX = a_pbx ?? new List<ATVisualListItem>();
        }

        #endregion

        #region ***   public attributes   ***

        /// <summary>
        /// The dial parameters to choose from (Tag: order of the selection)
        /// </summary>
        public List<ATVisualListItem> DialParams { get; set; } = new List<ATVisualListItem>();

        /// <summary>
        /// The PBXs to choose from (Tag: order of the selection)
        /// </summary>
        public List<ATVisualListItem> PBX { get; set; } = new List<ATVisualListItem>();

        /// <summary>
        /// Only read and written when CreateLinesMode is AssociationByExtension. It is stored as an
        /// integer and also OR-ed with PBXAutoConfigExt into another slot, e.g. 3 | 8 = 11.
        /// </summary>
        public ATTPBXAutoConfig PBXAutoConfig { get; set; }

        /// <summary>
        /// Further flags of the automatic setup
        /// </summary>
        public int PBXAutoConfigExt { get; set; }

        #endregion
    }
}
