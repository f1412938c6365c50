/*
 * Runs the "UsersSearch" extended search by handing the whole search object to the helper, and
 * stores the return in SearchResultAsList rather than SearchResult.
 */
namespace CALBEREL.Atlas.Config.ExtendedSearch
{
    using CALBEREL.Atlas.Visualization.Config;

    internal class SearchFilterUsersSearch : SearchFilterBase
    {
        public override string FilterType
        {
            get { return "UsersSearch"; }
        }

        public override void DoSearch(ref CFGExtendedSearch a_resultparam)
        {
            a_resultparam.SearchResultAsList = ExtendedSearchHelper.GetUsersUsersSearch(a_resultparam);
        }
    }
}
