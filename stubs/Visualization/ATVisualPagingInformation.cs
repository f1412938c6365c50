// Stand-in for the Atlas server: the client's paging of a container listing.
using System;

namespace CALBEREL.Atlas.Visualization
{
    [Serializable]
    public class ATVisualPagingInformation
    {
        /// <summary>The client's session, so that each client keeps its own paged listing.</summary>
        public string ClientSessionId { get; set; }

        public int PageSize { get; set; }

        /// <summary>The columns the listing is sorted by, the first one first.</summary>
        public ATVisualPagingColumnSortingInfos PagingSortingInfo { get; set; } = new ATVisualPagingColumnSortingInfos();
    }
}
