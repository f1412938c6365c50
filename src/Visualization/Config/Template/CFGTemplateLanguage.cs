using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Visualization.Config.Template
{
    /// <summary>
    /// Parameters of the template part language
    /// </summary>
    [Serializable]
    public class CFGTemplateLanguage : CFGTemplateBase
    {
        #region members

        private string m_language;

        #endregion members

        #region constructors

        /// <param name="a_language">Code of the template's language</param>
        /// <param name="a_supportedLanguages">The server's languages (code, display name)</param>
        public CFGTemplateLanguage(string a_language, Dictionary<string, string> a_supportedLanguages)
        {
            // The code is stored as given and not checked against SupportedLanguages. A null
            // dictionary becomes an empty one.
            m_language = a_language;
            SupportedLanguages = a_supportedLanguages ?? new Dictionary<string, string>();
        }

        #endregion constructors

        #region public attributes

        public string Language
        {
            get { return m_language; }
            set { m_language = value; }
        }

        /// <summary>
        /// Set only by the constructor and never null.
        /// </summary>
        public Dictionary<string, string> SupportedLanguages { get; private set; }

        #endregion public attributes
    }
}
