/*
 * Runs the "WithNoLine" extended search: loads users, including those without a license or
 * devices, reads their line states, keeps only users with no usable line, applies the fax lookup
 * and builds the result data set.
 */
namespace CALBEREL.Atlas.Config.ExtendedSearch
{
    using System;
    using System.Collections;
    using CALBEREL.Atlas.User;
    using CALBEREL.Atlas.Visualization.Config;
    using CALBEREL.Atlas.Visualization.Config.Telephony;

    internal class SearchFilterWithNoLine : SearchFilterBase
    {
        public override string FilterType
        {
            get { return "WithNoLine"; }
        }

        public override void DoSearch(ref CFGExtendedSearch a_resultparam)
        {
            var userList = ExtendedSearchHelper.GetUsers(ATUserIncludeFlag.ATUserIncludeNoLicense | ATUserIncludeFlag.ATUserIncludeNoDevices);

            var userLineStateDictionary = ExtendedSearchHelper.GetLineStateOfAllUsers(userList);

            userList = GetUsersWithNoLine(userList, userLineStateDictionary);

            userList = ExtendedSearchUMS.GetUserWithFax(userList);

            a_resultparam.SearchResult = ExtendedSearchHelper.CreateDataSetFromList(userList, userLineStateDictionary);
        }

        private static ArrayList GetUsersWithNoLine(ArrayList a_users, Hashtable a_linelist)
        {
            var retArrayList = new ArrayList();

            foreach (ATUserSerial user in a_users)
            {
                if (IsUserMissingALine(user, a_linelist))
                {
                    retArrayList.Add(user);
                }
            }

            return retArrayList;
        }

        /// <summary>
        /// A line counts when its real line GUID is set or it is dynamic, and the user is reported
        /// as missing a line only when no line counts. Example: a single key with an empty real
        /// GUID that is not dynamic gives a count of 0, so the result is true. If the table has no
        /// entry for the user, or the loop throws, the exception is logged and the count reached so
        /// far decides, so a user without a line table is reported.
        /// </summary>
        private static bool IsUserMissingALine(ATUserSerial a_user, Hashtable a_lines)
        {
            var lines = a_lines[a_user.ObjectGuid] as Hashtable;
            int iCount = 0;
            try
            {
                foreach (CFGVirtualLineParm key in lines.Keys)
                {
                    if (key.RealLineGuid.IsEmptyGuid == false || key.IsDynamicLine == true)
                    {
                        iCount++;
                    }
                }
            }
            catch (Exception e)
            {
                LogConfig.Generic.LOG_DEBUG("ExtendedSearch.IsUserMissingALine", e);
            }
            if (iCount > 0)
            {
                return false;
            }

            return true;
        }
    }
}
