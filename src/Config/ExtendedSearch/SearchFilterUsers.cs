/*
 * Runs the "Users" extended search: fetches users matching the search text, applies the fax
 * lookup, then reads line states for the resulting list and builds the result data set from both.
 */
namespace CALBEREL.Atlas.Config.ExtendedSearch
{
    using CALBEREL.Atlas.Visualization.Config;
    using CALBEREL.Atlas.Visualization.Config.Telephony;

    internal class SearchFilterUsers : SearchFilterBase
    {
        public override string FilterType
        {
            get { return "Users"; }
        }

        public override void DoSearch(ref CFGExtendedSearch a_resultparam)
        {
            var userList = ExtendedSearchHelper.GetUsers(a_resultparam.Searchtext);

            userList = ExtendedSearchUMS.GetUserWithFax(userList);

            // Unlike the other filters, line states here are read after the fax step.
            var userLineStateDictionary = ExtendedSearchHelper.GetLineStateOfAllUsers(userList);

            a_resultparam.SearchResult = ExtendedSearchHelper.CreateDataSetFromList(userList, userLineStateDictionary);
        }
    }
}
