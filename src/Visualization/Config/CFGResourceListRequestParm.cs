using System;
using System.Collections;
using System.Collections.Specialized;

namespace CALBEREL.Atlas.Visualization.Config
{
    /// <summary>
    /// Request of a resource list (users, lines, PBXs): filters, object types and paging
    /// </summary>
    [Serializable]
    public class CFGResourceListRequestParm : ATVisualParamObject
    {
        #region nested types

        /// <summary>
        /// A filter of the list, e.g. "Filter.Line.Name" with the name searched for
        /// </summary>
        [Serializable]
        public class FilterData
        {
            public FilterData(string a_filterName, string a_filterValue)
            {
                FilterName = a_filterName;
                // A null value becomes an empty string here; the setter does not repeat this, so a
                // later assignment can still store null.
                FilterValue = a_filterValue ?? string.Empty;
            }

            /// <summary>
            /// The name is the key of the entry in ObjectFilter, so it is fixed after construction
            /// to keep key and entry in step.
            /// </summary>
            public string FilterName { get; private set; }

            public string FilterValue { get; set; }
        }

        #endregion nested types

        #region public attributes

        /// <summary>
        /// The filters by their name (value: FilterData)
        /// </summary>
        public Hashtable ObjectFilter { get; set; } = new Hashtable();

        /// <summary>
        /// The wanted object types as keys, e.g. "User.ObjectType"
        /// </summary>
        public Hashtable ObjectTypes { get; set; } = new Hashtable();

        /// <summary>
        /// The client's paging, null without paging
        /// </summary>
        public ATVisualPagingInformation PagingInformation { get; set; }

        /// <summary>
        /// The wanted page
        /// </summary>
        public int Page { get; set; }

        /// <summary>
        /// Read the list again instead of paging the remembered list
        /// </summary>
        public bool ForceRefresh { get; set; }

        /// <summary>
        /// The IDs of the entries that drop out of the remembered list
        /// </summary>
        public StringCollection RemoveItemList { get; set; } = new StringCollection();

        #endregion public attributes

        #region public methods

        /// <summary>
        /// Sets the filter (a filter of the same name is replaced)
        /// </summary>
        public void AddObjectFilter(FilterData a_filter)
        {
            // A filter without a name is ignored without notice, because a Hashtable rejects a
            // null key.
            if (a_filter != null && a_filter.FilterName != null)
            {
                // Assigning through the indexer replaces a filter of the same name, where
                // Hashtable.Add would throw.
                ObjectFilter[a_filter.FilterName] = a_filter;
            }
        }

        #endregion public methods
    }
}
