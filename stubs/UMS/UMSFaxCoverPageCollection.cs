// Stand-in for the Atlas server: the fax cover pages a user may choose from.
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.UMS
{
    [Serializable]
    public class UMSFaxCoverPageCollection : List<UMSFaxCoverPage>
    {
        public UMSFaxCoverPageCollection(IEnumerable<UMSFaxCoverPage> a_coverPages)
            : base(a_coverPages)
        {
        }
    }
}
