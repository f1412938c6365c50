// Stand-in for the Atlas server: a fax cover page of the UM module.
using System;

namespace CALBEREL.Atlas.UMS
{
    [Serializable]
    public class UMSFaxCoverPage
    {
        public string Guid { get; set; }

        /// <summary>The cover page's file (its content).</summary>
        public byte[] FileData { get; set; }
    }
}
