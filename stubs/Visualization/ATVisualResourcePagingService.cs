// Stand-in for the Atlas server: keeps the listings that the admin client pages through, one
// under each paging ID (client session and listing), sorts them and hands out one page at a time.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;

namespace CALBEREL.Atlas.Visualization
{
    public class ATVisualResourcePagingService
    {
        private readonly Dictionary<string, ATVisualTransportContainer> m_listings = new Dictionary<string, ATVisualTransportContainer>();

        public static ATVisualResourcePagingService Instance { get; } = new ATVisualResourcePagingService();

        private ATVisualResourcePagingService()
        {
        }

        /// <summary>
        /// One page of the listing: pages count from 1 (0 also asks for the first page); a page size
        /// below 1 puts the whole listing on one page. The resources whose IDs a_removeItemList names
        /// leave the listing first. Without a listing under the ID the page is empty.
        /// </summary>
        public ATVisualTransportContainer this[string a_pagingID, int a_page, int a_pageSize, StringCollection a_removeItemList]
        {
            get
            {
                lock (m_listings)
                {
                    ATVisualTransportContainer listing;
                    if (a_pagingID == null || !m_listings.TryGetValue(a_pagingID, out listing))
                    {
                        return new ATVisualTransportContainer();
                    }

                    List<IATVisualObject> resources = listing.GetResources().ToList();
                    if (a_removeItemList != null && a_removeItemList.Count > 0)
                    {
                        var removed = new HashSet<string>(a_removeItemList.Cast<string>(), StringComparer.OrdinalIgnoreCase);
                        resources.RemoveAll(r => r.ID != null && removed.Contains(r.ID));
                        listing = new ATVisualTransportContainer(new ATVisualResourceCollection(resources));
                        m_listings[a_pagingID] = listing;
                    }

                    int pageSize = a_pageSize < 1 ? Math.Max(resources.Count, 1) : a_pageSize;
                    int page = Math.Max(a_page, 1);
                    var result = new ATVisualTransportContainer(new ATVisualResourceCollection(resources.Skip((page - 1) * pageSize).Take(pageSize)));
                    result.AvailablePages = (resources.Count + pageSize - 1) / pageSize;
                    return result;
                }
            }
        }

        /// <summary>The whole listing kept under the ID, null when there is none.</summary>
        public ATVisualTransportContainer this[string a_pagingID]
        {
            get
            {
                lock (m_listings)
                {
                    ATVisualTransportContainer listing;
                    return a_pagingID != null && m_listings.TryGetValue(a_pagingID, out listing) ? listing : null;
                }
            }
        }

        public ATVisualTransportContainer this[string a_pagingID, int a_page, int a_pageSize]
        {
            get { return this[a_pagingID, a_page, a_pageSize, null]; }
        }

        public bool Contains(string a_pagingID)
        {
            lock (m_listings)
            {
                return a_pagingID != null && m_listings.ContainsKey(a_pagingID);
            }
        }

        /// <summary>Keeps the listing under the ID (a listing without ID is not paged and not kept).</summary>
        public void Add(string a_pagingID, ATVisualTransportContainer a_listing)
        {
            if (a_pagingID == null)
            {
                return;
            }

            lock (m_listings)
            {
                m_listings[a_pagingID] = a_listing ?? new ATVisualTransportContainer();
            }
        }

        public void Remove(string a_pagingID)
        {
            if (a_pagingID == null)
            {
                return;
            }

            lock (m_listings)
            {
                m_listings.Remove(a_pagingID);
            }
        }

        public void SortByAttributes(string a_pagingID, IATVisualFilter a_filter)
        {
            SortByAttributes(a_pagingID, a_filter == null ? null : a_filter.PagingInformation);
        }

        /// <summary>Sorts the listing by the paging's sorting columns, the first one first (stable).</summary>
        public void SortByAttributes(string a_pagingID, ATVisualPagingInformation a_pagingInformation)
        {
            if (a_pagingID == null || a_pagingInformation == null || a_pagingInformation.PagingSortingInfo == null)
            {
                return;
            }

            List<ATVisualPagingColumnSortingInfo> columns = a_pagingInformation.PagingSortingInfo.Where(c => c != null && !string.IsNullOrEmpty(c.ColumnName)).ToList();
            if (columns.Count == 0)
            {
                return;
            }

            lock (m_listings)
            {
                ATVisualTransportContainer listing;
                if (!m_listings.TryGetValue(a_pagingID, out listing))
                {
                    return;
                }

                IEnumerable<IATVisualObject> resources = listing.GetResources().ToList();
                IOrderedEnumerable<IATVisualObject> sorted = null;
                foreach (ATVisualPagingColumnSortingInfo column in columns)
                {
                    string name = column.ColumnName;
                    Func<IATVisualObject, string> key = r => GetColumnValue(r, name);
                    if (sorted == null)
                    {
                        sorted = column.Ascending ? resources.OrderBy(key, StringComparer.CurrentCultureIgnoreCase) : resources.OrderByDescending(key, StringComparer.CurrentCultureIgnoreCase);
                    }
                    else
                    {
                        sorted = column.Ascending ? sorted.ThenBy(key, StringComparer.CurrentCultureIgnoreCase) : sorted.ThenByDescending(key, StringComparer.CurrentCultureIgnoreCase);
                    }
                }

                m_listings[a_pagingID] = new ATVisualTransportContainer(new ATVisualResourceCollection(sorted));
            }
        }

        /// <summary>The resource's value in the column: one of its own fields, else a property of its object data.</summary>
        private static string GetColumnValue(IATVisualObject a_resource, string a_column)
        {
            switch (a_column)
            {
                case "Name":
                    return a_resource.Name;
                case "ID":
                case "ObjectID":
                    return a_resource.ID;
                case "ParentID":
                    return a_resource.ParentID;
                case "ObjectType":
                    return a_resource.ObjectType;
            }

            var visualObject = a_resource as ATVisualObject;
            if (visualObject == null)
            {
                return null;
            }

            if (a_column == "Description")
            {
                return visualObject.Description;
            }

            object data = visualObject.ObjectData;
            PropertyInfo property = data == null ? null : data.GetType().GetProperty(a_column, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            object value = property != null && property.GetIndexParameters().Length == 0 ? property.GetValue(data) : visualObject.GetAttribute(a_column);
            return value == null ? null : Convert.ToString(value);
        }
    }
}
