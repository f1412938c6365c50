using System;
using System.Collections;
using System.Collections.Specialized;

namespace CALBEREL.Atlas.Visualization.Config
{
    /// <summary>
    /// Anfrage einer Ressourcenliste (Benutzer, Leitungen, TK-Anlagen): Filter, Objekttypen und Blättern
    /// </summary>
    [Serializable]
    public class CFGResourceListRequestParm : ATVisualParamObject
    {
        #region nested types

        /// <summary>
        /// Ein Filter der Liste, z.B. "Filter.Line.Name" mit dem gesuchten Namen
        /// </summary>
        [Serializable]
        public class FilterData
        {
            public FilterData(string a_filterName, string a_filterValue)
            {
                FilterName = a_filterName;
                FilterValue = a_filterValue ?? string.Empty;
            }

            public string FilterName { get; private set; }

            public string FilterValue { get; set; }
        }

        #endregion nested types

        #region public attributes

        /// <summary>
        /// Die Filter nach ihrem Namen (Wert: FilterData)
        /// </summary>
        public Hashtable ObjectFilter { get; set; } = new Hashtable();

        /// <summary>
        /// Die gewünschten Objekttypen als Schlüssel, z.B. "User.ObjectType"
        /// </summary>
        public Hashtable ObjectTypes { get; set; } = new Hashtable();

        /// <summary>
        /// Das Blättern des Clients, null ohne Blättern
        /// </summary>
        public ATVisualPagingInformation PagingInformation { get; set; }

        /// <summary>
        /// Die gewünschte Seite
        /// </summary>
        public int Page { get; set; }

        /// <summary>
        /// Die Liste neu lesen statt die gemerkte Liste zu blättern
        /// </summary>
        public bool ForceRefresh { get; set; }

        /// <summary>
        /// Die IDs der Einträge, die aus der gemerkten Liste herausfallen
        /// </summary>
        public StringCollection RemoveItemList { get; set; } = new StringCollection();

        #endregion public attributes

        #region public methods

        /// <summary>
        /// Setzt den Filter (ein Filter gleichen Namens wird ersetzt)
        /// </summary>
        public void AddObjectFilter(FilterData a_filter)
        {
            if (a_filter != null && a_filter.FilterName != null)
            {
                ObjectFilter[a_filter.FilterName] = a_filter;
            }
        }

        #endregion public methods
    }
}
