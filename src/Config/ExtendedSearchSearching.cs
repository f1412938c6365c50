/*
 * Keeps a static registry of search filters keyed by filter type and dispatches extended-search
 * requests to them. The static constructor builds the registry once, and the mobile control filter
 * is added only when that configuration is enabled. FillWithInitData lets every registered filter
 * add its part to the shared init data. Search runs the one filter whose type matches the request.
 */
using System;
using System.Collections.Generic;
using Config = CALBEREL.Atlas.Visualization.Config;

using CALBEREL.Atlas;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Config.ExtendedSearch;
using CALBEREL.Atlas.Visualization.Config;

namespace CALBEREL.Atlas.Config
{
    internal class ExtendedSearchSearching
    {
        /// <summary>
        /// Maps a filter type string to the filter instance that handles it; it is assigned once in
        /// the static constructor.
        /// </summary>
        private static Dictionary<string, SearchFilterBase> m_searchFilters = null;

        static ExtendedSearchSearching()
        {
            try
            {
                if (ATConfigFile.MobileControlConfigurationEnabled)
                {
                    m_searchFilters = CreateSearchFilters(
                        new SearchFilterPasswordComplexity(),
                        new SearchFilterWithLineInactive(),
                        new SearchFilterWithNoLine(),
                        new SearchFilterUsersSearch(),
                        new SearchFilterMobileControl(),
                        new SearchFilterVoicemailPINSecurity(),
                        new SearchFilterUsers());
                }
                else
                {
                    m_searchFilters = CreateSearchFilters(
                        new SearchFilterPasswordComplexity(),
                        new SearchFilterWithLineInactive(),
                        new SearchFilterWithNoLine(),
                        new SearchFilterUsersSearch(),
                        new SearchFilterVoicemailPINSecurity(),
                        new SearchFilterUsers());
                }
            }
            catch (Exception ex)
            {
            };
        }


        /// <summary>
        /// Each filter's FilterType becomes its key, and Dictionary.Add throws ArgumentException on
        /// a duplicate, so every filter passed in must report a distinct type.
        /// </summary>
        private static Dictionary<string, SearchFilterBase> CreateSearchFilters(params SearchFilterBase[] a_searchFilters)
        {
            Dictionary<string, SearchFilterBase> searchFilters = new Dictionary<string, SearchFilterBase>();
            foreach (SearchFilterBase filter in a_searchFilters)
            {
                searchFilters.Add(filter.FilterType, filter);
            }

            return searchFilters;
        }

        internal static void FillWithInitData(ref CFGExtendedSearchInitData a_resultparam)
        {
            // Each filter writes into the same ref structure, so later filters see what earlier
            // ones filled in.
            foreach (KeyValuePair<string, SearchFilterBase> keyValue in m_searchFilters)
            {
                keyValue.Value.FillWithInitData(ref a_resultparam);
            }
        }

        internal static void Search(ref CFGExtendedSearch a_resultparam)
        {
            string filterType = a_resultparam.SearchFilterType;
            // An unregistered filter type does nothing, and the result parameter stays as the
            // caller passed it.
            if (m_searchFilters.ContainsKey(filterType))
            {
                m_searchFilters[filterType].DoSearch(ref a_resultparam);
            }
        }
    }
}
