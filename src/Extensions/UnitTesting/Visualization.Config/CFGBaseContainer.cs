using System;

namespace CALBEREL.Atlas.Visualization.Config
{
    /// <summary>
    /// Basis der Parameterobjekte eines Verzeichnisobjekts: Name, Beschreibung, Container und Zeitstempel
    /// </summary>
    [Serializable]
    public class CFGBaseContainer : ATVisualParamObject
    {
        #region member variables

        private string m_name;
        private string m_description;

        #endregion

        #region constructors

        protected CFGBaseContainer()
        {
        }

        public CFGBaseContainer(string a_parentGuid, string a_objectGuid)
        {
            ParentGuid = a_parentGuid;
            ObjectGuid = a_objectGuid;
        }

        #endregion

        #region public attributes

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        /// <summary>
        /// Der Container des Objekts
        /// </summary>
        public string ParentGuid { get; set; }

        public string ObjectGuid { get; set; }

        /// <summary>
        /// Der Zeitstempel der letzten Änderung beim Lesen; ein älterer wird beim Speichern abgewiesen
        /// </summary>
        public DateTime ModifyTimeStamp { get; set; }

        #endregion
    }
}
