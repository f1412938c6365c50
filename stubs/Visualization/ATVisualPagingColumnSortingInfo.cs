// Stand-in for the Atlas server: one column a paged listing is sorted by.
using System;

namespace CALBEREL.Atlas.Visualization
{
    [Serializable]
    public class ATVisualPagingColumnSortingInfo
    {
        public ATVisualPagingColumnSortingInfo()
        {
        }

        /// <summary>"Name", "ID", "ParentID", "ObjectType", "Description", or a property of the resource's object data.</summary>
        public string ColumnName { get; set; }

        public bool Ascending { get; set; } = true;
    }
}
