using System;
using System.Data;

namespace CALBEREL.Atlas.Visualization.Config.Stats
{
    /// <summary>
    /// Eine Mitgliederliste einer Statistik-Gruppe (Teamleiter oder Mitarbeiter)
    /// </summary>
    [Serializable]
    public class CFGStatsGroupGroup : ATVisualParamObject
    {
        #region Constructors

        /// <summary>
        /// All values are stored as passed, with no null checks, so readers of Members must allow
        /// for a null DataSet.
        /// </summary>
        public CFGStatsGroupGroup(string a_id, string a_title, string a_description, DataSet a_members)
        {
            Id = a_id;
            Title = a_title;
            Description = a_description;
            // The DataSet is held by reference, so changes the caller makes to it afterwards are
            // visible here.
            Members = a_members;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Kennung der Liste ("TeamLeaders", "Employees")
        /// </summary>
        public string Id { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Die Mitglieder, eine Zeile je Benutzer (Spalte "ObjectID")
        /// </summary>
        public DataSet Members { get; set; }

        #endregion
    }
}
