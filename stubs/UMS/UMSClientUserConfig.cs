// Stand-in for the Atlas server: the UM module's client settings. The fax cover pages are kept in
// memory; the stand-in's server ships none, so the list is empty and the user may choose freely.
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.UMS
{
    [ATHostObject("UMSClientUserConfig")]
    public class UMSClientUserConfig : IUMSClientUserConfig
    {
        private readonly List<UMSFaxCoverPage> m_coverPages = new List<UMSFaxCoverPage>();

        public static UMSClientUserConfig Instance { get; } = new UMSClientUserConfig();

        private UMSClientUserConfig()
        {
        }

        public Dictionary<string, byte[]> GetUserCoverpageFileDatas(string[] a_coverPageGuids)
        {
            lock (m_coverPages)
            {
                return m_coverPages
                    .Where(c => a_coverPageGuids != null && a_coverPageGuids.Contains(c.Guid))
                    .ToDictionary(c => c.Guid, c => c.FileData);
            }
        }

        public UMSFaxCoverPageCollection GetUserCoverpageInfos(ref bool a_allowChangeCoverpage, ref string a_defaultCoverpage)
        {
            lock (m_coverPages)
            {
                a_allowChangeCoverpage = true;
                a_defaultCoverpage = m_coverPages.Count == 0 ? string.Empty : m_coverPages[0].Guid;
                return new UMSFaxCoverPageCollection(m_coverPages);
            }
        }
    }
}
