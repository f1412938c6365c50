// Stand-in for the Atlas server: the UM module's call workflows and their announcements.
using System.Collections.Generic;

namespace CALBEREL.Atlas.UMS
{
    public interface IUMSWorkflowManager
    {
        /// <summary>The languages (upper-case two-letter codes) in which the server ships default announcements.</summary>
        List<string> GetDefaultAnnouncementLanguages();

        /// <summary>Sets up the default announcements in the language.</summary>
        void CreateDefaultAnnouncements(string a_language);
    }
}
