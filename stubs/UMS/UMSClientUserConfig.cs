// Stand-in for the Atlas server: the UM module's client settings. The fax cover pages are the files
// of the folder that the appSetting "UMSClientUserConfig.CoverPageFolder" names, each known by its
// file name; the first is the default, and the user may choose freely.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.UMS
{
    [ATHostObject("UMSClientUserConfig")]
    public class UMSClientUserConfig : IUMSClientUserConfig
    {
        public static UMSClientUserConfig Instance { get; } = new UMSClientUserConfig();

        private UMSClientUserConfig()
        {
        }

        public Dictionary<string, byte[]> GetUserCoverpageFileDatas(string[] a_coverPageGuids)
        {
            return ReadCoverPages()
                .Where(c => a_coverPageGuids != null && a_coverPageGuids.Contains(c.Guid))
                .ToDictionary(c => c.Guid, c => c.FileData);
        }

        public UMSFaxCoverPageCollection GetUserCoverpageInfos(ref bool a_allowChangeCoverpage, ref string a_defaultCoverpage)
        {
            List<UMSFaxCoverPage> coverPages = ReadCoverPages();
            a_allowChangeCoverpage = true;
            a_defaultCoverpage = coverPages.Count == 0 ? string.Empty : coverPages[0].Guid;
            return new UMSFaxCoverPageCollection(coverPages);
        }

        /// <summary>The files of the cover page folder, by name; none without the folder.</summary>
        private static List<UMSFaxCoverPage> ReadCoverPages()
        {
            string folder = ATAppSettings.Get("UMSClientUserConfig.CoverPageFolder", null);
            return folder == null || !System.IO.Directory.Exists(folder)
                ? new List<UMSFaxCoverPage>()
                : System.IO.Directory.GetFiles(folder).OrderBy(f => f).Select(f => new UMSFaxCoverPage { Guid = Path.GetFileName(f), FileData = File.ReadAllBytes(f) }).ToList();
        }
    }
}
