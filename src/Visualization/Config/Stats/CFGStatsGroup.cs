using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Visualization.Config.Stats
{
    /// <summary>
    /// Parameter einer Statistik-Gruppe (Neu, Eigenschaften, Prüfungen)
    /// </summary>
    [Serializable]
    public class CFGStatsGroup : ATVisualParamObject
    {
        #region Properties

        /// <summary>
        /// Id, Name and Description start as null. Groups starts as an empty list, so member lists
        /// can be added without a null check unless the list is reassigned.
        /// </summary>
        public string Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Die Mitgliederlisten der Gruppe (Teamleiter, Mitarbeiter)
        /// </summary>
        public List<CFGStatsGroupGroup> Groups { get; set; } = new List<CFGStatsGroupGroup>();

        #endregion
    }
}
