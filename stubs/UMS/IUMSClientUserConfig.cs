// Stand-in for the Atlas server: the UM module's settings for the signed-in user's client (fax cover pages).
using System.Collections.Generic;

namespace CALBEREL.Atlas.UMS
{
    public interface IUMSClientUserConfig
    {
        /// <summary>The files of the cover pages with the GUIDs (GUID -> content); unknown GUIDs are left out.</summary>
        Dictionary<string, byte[]> GetUserCoverpageFileDatas(string[] a_coverPageGuids);

        /// <summary>The cover pages the user may choose from, whether the user may change the cover page, and the default one.</summary>
        UMSFaxCoverPageCollection GetUserCoverpageInfos(ref bool a_allowChangeCoverpage, ref string a_defaultCoverpage);
    }
}
