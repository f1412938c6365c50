// Stand-in for the Atlas server: the UM module's call workflows, kept in memory. The default
// announcements ship in German and English; CreateDefaultAnnouncements notes the language set up.
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALBEREL.Atlas.UMS
{
    public class UMSWorkflowManager : IUMSWorkflowManager
    {
        private static readonly string[] s_shippedLanguages = { "DE", "EN" };

        private readonly object m_lock = new object();
        private readonly List<UMSWorkflowSerial> m_workflows = new List<UMSWorkflowSerial>();

        public static UMSWorkflowManager Instance { get; } = new UMSWorkflowManager();

        private UMSWorkflowManager()
        {
        }

        /// <summary>The language of the default announcements set up last; null before the first.</summary>
        public string DefaultAnnouncementLanguage { get; private set; }

        public List<string> GetDefaultAnnouncementLanguages()
        {
            return s_shippedLanguages.ToList();
        }

        public void CreateDefaultAnnouncements(string a_language)
        {
            string language = (a_language ?? string.Empty).Trim();
            if (language.Length > 2)
            {
                language = language.Substring(0, 2);
            }

            if (!s_shippedLanguages.Contains(language.ToUpperInvariant()))
            {
                throw new UMSException(string.Format("There are no default announcements in the language '{0}'.", a_language));
            }

            lock (m_lock)
            {
                DefaultAnnouncementLanguage = language.ToLowerInvariant();
            }
        }

        public List<UMSWorkflowSerial> GetWorkflows()
        {
            lock (m_lock)
            {
                return m_workflows.Select(w => w.Clone()).ToList();
            }
        }
    }
}
