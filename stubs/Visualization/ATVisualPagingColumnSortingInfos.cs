// Stand-in for the Atlas server: the columns a paged listing is sorted by, the first one first.
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Visualization
{
    [Serializable]
    public class ATVisualPagingColumnSortingInfos : List<ATVisualPagingColumnSortingInfo>
    {
    }
}
