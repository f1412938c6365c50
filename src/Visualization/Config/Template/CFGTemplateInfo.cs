using System;

namespace CALBEREL.Atlas.Visualization.Config.Template
{
    /// <summary>
    /// Objektdaten eines Vorlagenknotens im Baum: Kategorie und Name der Vorlage
    /// </summary>
    [Serializable]
    public class CFGTemplateInfo : ATVisualParamObject
    {
        #region constructors

        /// <summary>
        /// Both values are stored as given, null included, and cannot change after construction.
        /// </summary>
        public CFGTemplateInfo(string a_category, string a_name)
        {
            Category = a_category;
            Name = a_name;
        }

        #endregion constructors

        #region public attributes

        public string Category { get; private set; }

        public string Name { get; private set; }

        #endregion public attributes
    }
}
