/*
 * Runs the "WithLineInactive" extended search. It loads all users and their line states, then
 * keeps users with at least one line that is both of a selected kind and in an inactive state. It
 * then applies the fax lookup and builds the result data set. The inactive-line type from the
 * search object works as flags: PBX selects lines whose PBX type is not the message bank,
 * Voicemail selects message-bank lines, and both together select every line.
 */
namespace CALBEREL.Atlas.Config.ExtendedSearch
{
    using System;
    using System.Collections;
    using CALBEREL.Atlas.Config.Base;
    using CALBEREL.Atlas.Runtime;
    using CALBEREL.Atlas.Telephony.Config;
    using CALBEREL.Atlas.Visualization.Config;
    using CALBEREL.Atlas.Visualization.Config.Telephony;
    using CALBEREL.Atlas.User;

    internal class SearchFilterWithLineInactive : SearchFilterBase
    {
        public override string FilterType
        {
            get { return "WithLineInactive"; }
        }

        public override void DoSearch(ref CFGExtendedSearch a_resultparam)
        {
            var userList = ExtendedSearchHelper.GetUsers();
            var userLineStateDictionary = ExtendedSearchHelper.GetLineStateOfAllUsers(userList);

            userList = GetUsersWithAnInactiveLine(userList, userLineStateDictionary, a_resultparam.InactiveLineFilterDetails);
            userList = ExtendedSearchUMS.GetUserWithFax(userList);

            a_resultparam.SearchResult = ExtendedSearchHelper.CreateDataSetFromList(userList, userLineStateDictionary);
        }

        /// <summary>
        /// Keeps users in input order. A user whose GUID has no entry in the line table gets null
        /// lines, which HasUserAnInactiveLine turns into false.
        /// </summary>
        private static ArrayList GetUsersWithAnInactiveLine(ArrayList a_users, Hashtable a_linelist, CFGExtendedSearch.eInactiveLineType a_eInactiveLineType)
        {
            var retArrayList = new ArrayList();

            foreach (ATUserSerial user in a_users)
            {
                Hashtable lines = a_linelist[user.ObjectGuid] as Hashtable;

                if (HasUserAnInactiveLine(lines, a_eInactiveLineType))
                {
                    retArrayList.Add(user);                    
                }
            }

            return retArrayList;
        }

        /// <summary>
        /// Returns true at the first line that passes both checks. Any exception, such as null
        /// lines or an entry whose key or value is not of the expected type, is logged at debug
        /// level, and the user then counts as having no inactive line.
        /// </summary>
        private static bool HasUserAnInactiveLine(Hashtable a_lines, CFGExtendedSearch.eInactiveLineType a_inactiveLineType)
        {
            bool hasUserOneInactiveLine = false;

            try
            {
                foreach (var d in a_lines)
                {
                    var key = ((DictionaryEntry)d).Key as CFGVirtualLineParm;
                    var value = ((DictionaryEntry)d).Value as CFGTelLineStateInfo;
                    if (ShouldCheckInactiveState(key, a_inactiveLineType) && IsLineStateInactive(value.State))
                    {
                        hasUserOneInactiveLine = true;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                LogConfig.Generic.LOG_DEBUG("ExtendedSearch.HasUserAnInactiveLine", e);
            }

            return hasUserOneInactiveLine;
        }

        /// <summary>
        /// Example: with only Voicemail set, a message-bank line is checked and any other line is
        /// skipped. With no flag set, no line is checked, so no user matches.
        /// </summary>
        private static bool ShouldCheckInactiveState(CFGVirtualLineParm a_virtualLine, CFGExtendedSearch.eInactiveLineType a_inactiveLineType)
        {
            if ((a_inactiveLineType & CFGExtendedSearch.eInactiveLineType.PBX) != 0 && a_virtualLine.PbxTypeFromLine != ATTPBXType.ATTMessageBank)
            {
                return true;
            }

            if ((a_inactiveLineType & CFGExtendedSearch.eInactiveLineType.Voicemail) != 0 && a_virtualLine.PbxTypeFromLine == ATTPBXType.ATTMessageBank)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Besides plain inactive, paused monitoring, owner lock, none and unknown all count as
        /// inactive; every other state counts as active.
        /// </summary>
        private static bool IsLineStateInactive(CFGTelLineStateInfo.PBXLineState a_lineState)
        {
            var isInactive = false;

            if (a_lineState == CFGTelLineStateInfo.PBXLineState.LineStateInactive ||
                a_lineState == CFGTelLineStateInfo.PBXLineState.LineStateMonitoringPaused ||
                a_lineState == CFGTelLineStateInfo.PBXLineState.LineStateOwnerLocked ||
                a_lineState == CFGTelLineStateInfo.PBXLineState.LineStateNone ||
                a_lineState == CFGTelLineStateInfo.PBXLineState.LineStateUnknown)
            {
                isInactive = true;
            }

            return isInactive;
        }
    }
}
