/*
 * Runs the "MobileControl" extended search. It loads all users, indexes them by GUID and collects
 * their line states. It then queries certificate info limited by the PBX GUID and certificate
 * state taken from the search object. Finally it builds the result data set from the certificate
 * items joined with those two user lookups.
 */
namespace CALBEREL.Atlas.Config.ExtendedSearch
{
    using System.Collections.Generic;
    using CALBEREL.Atlas.Config.Base;
    using CALBEREL.Atlas.Telephony.Config;
    using CALBEREL.Atlas.Visualization.Config;
    using CALBEREL.Atlas.Visualization.Config.Telephony;

    internal class SearchFilterMobileControl : SearchFilterBase
    {
        public override string FilterType
        {
            get { return "MobileControl"; }
        }

        public override void DoSearch(ref CFGExtendedSearch a_resultparam)
        {
            var userList = ExtendedSearchHelper.GetUsers();
            Dictionary<CALBEREL.Atlas.ATGuid, CALBEREL.Atlas.User.ATUserSerial> userDict = ExtendedSearchHelper.ConvertUserListToDictionary(userList);

            var userLineStateDictionary = ExtendedSearchHelper.GetLineStateOfAllUsers(userList);

            var mxpPbxGuid = ExtendedSearchHelper.GetGuidOrNull(a_resultparam.MXPPbxGuid);
            var mxpCertState = ExtendedSearchHelper.ConvertToMXPCertState(a_resultparam.MXPCertState);

            var certItems = ConfigVisTelephonyServices.QueryCertInfo(mxpPbxGuid, mxpCertState, true);

            // The result goes into SearchResult and replaces any earlier value on the passed
            // search object.
            a_resultparam.SearchResult = ExtendedSearchHelper.CreateMXPDataSetFromList(certItems, userDict, userLineStateDictionary);
        }
    }
}
