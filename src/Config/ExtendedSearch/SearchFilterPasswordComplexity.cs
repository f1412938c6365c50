/*
 * Runs the "PasswordComplexity" extended search: loads all users, narrows them with the
 * password-complexity check, reads line states for the narrowed list, then applies the fax lookup
 * before building the result data set.
 */
namespace CALBEREL.Atlas.Config.ExtendedSearch
{
    using CALBEREL.Atlas.Runtime;
    using CALBEREL.Atlas.Telephony.Config;
    using CALBEREL.Atlas.Visualization.Config;
    using CALBEREL.Atlas.Visualization.Config.Telephony;

    internal class SearchFilterPasswordComplexity : SearchFilterBase
    {
        public override string FilterType
        {
            get { return "PasswordComplexity"; }
        }

        public override void DoSearch(ref CFGExtendedSearch a_resultparam)
        {
            var userList = ExtendedSearchHelper.GetUsers();
            userList = ExtendedSearchPasswordComplexity.GetSearchResult(userList);

            var userLineStateDictionary = ExtendedSearchHelper.GetLineStateOfAllUsers(userList);
            // Line states are read before this step, so they cover the list as it stood after the
            // complexity filter.
            userList = ExtendedSearchUMS.GetUserWithFax(userList);

            a_resultparam.SearchResult = ExtendedSearchHelper.CreateDataSetFromList(userList, userLineStateDictionary);
        }
    }
}
