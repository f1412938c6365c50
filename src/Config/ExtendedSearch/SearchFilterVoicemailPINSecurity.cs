/*
 * Runs the "VoicemailPINSecurity" extended search: asks for voicemail users breaking the PIN
 * policy in the requested category, resolves them into user objects, reads their line states,
 * applies the fax lookup and builds the result data set. FillWithInitData supplies the category
 * choices offered before a search.
 */
namespace CALBEREL.Atlas.Config.ExtendedSearch
{
    using System.Collections;
    using CALBEREL.Atlas.Visualization.Config;
    using CALBEREL.Atlas.Visualization.Config.Telephony;

    internal class SearchFilterVoicemailPINSecurity : SearchFilterBase
    {
        public override string FilterType
        {
            get { return "VoicemailPINSecurity"; }
        }

        public override void DoSearch(ref CFGExtendedSearch a_resultparam)
        {
            var users = ExtendedSearchUMS.GetVoicemailUsersViolatePINPolicy(a_resultparam.VoicemailPinSecurityCategory);
            var userList = ExtendedSearchHelper.GetUsers(users);

            var userLineStateDictionary = ExtendedSearchHelper.GetLineStateOfAllUsers(userList);
            userList = ExtendedSearchUMS.GetUserWithFax(userList);

            a_resultparam.SearchResult = ExtendedSearchHelper.CreateDataSetFromList(userList, userLineStateDictionary);
        }

        public override void FillWithInitData(ref CFGExtendedSearchInitData a_initData)
        {
            // Only one choice is offered: the key "*" paired with the localized "All" text.
            var voicemailPinSecurityValues = new ArrayList
            {
                new CFGKeyValue("*", CALBEREL.Atlas.Config.Base.ResX.Ids_ExtendedSearch_VoicemailPinSecurity_All)
            };

            a_initData.VoicemailPINSecurityValues = voicemailPinSecurityValues;
        }
    }
}
