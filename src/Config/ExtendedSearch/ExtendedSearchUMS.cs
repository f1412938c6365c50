/*
 * Connects extended search to the UMS user manager. One method passes a PIN-policy query for
 * voicemail users straight through. The other copies private fax numbers onto the serialized users
 * of a list in place. Failures in the fax pass are logged, not thrown, and the input list instance
 * is what gets returned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CALBEREL.Atlas.UMS;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Config.Base;

namespace CALBEREL.Atlas.Config.ExtendedSearch
{
    internal static class ExtendedSearchUMS
    {
        internal static System.Collections.Generic.List<ATGuid> GetVoicemailUsersViolatePINPolicy(string a_filter)
        {
            try
            {
                IUMSUserManager umsManager = UM.UMSUserManager;
                return umsManager.GetVoicemailUsersViolatePINPolicy(a_filter);
            }
            catch (Exception ex)
            {
                // A bare throw rethrows with the original stack trace, so this catch only passes
                // the exception on unchanged.
                throw;
            }
        }

        public static ArrayList GetUserWithFax(ArrayList a_userList)
        {
            try
            {
                IUMSUserManager umsUserManager = UM.UMSUserManager;

                if (umsUserManager == null)
                {
                    LogConfig.Generic.LOG_ERROR("ExtendedSearchUMSHelper.GetUserWithFax", ResX.Ids_ExtendedSearch_Exc_CouldNotGetUMSManagerObj);
                    // Without a manager no fax data can be added, so the list goes back untouched
                    // after the error is logged.
                    return a_userList;
                }
                foreach (ATUserSerial serialUser in a_userList)
                {
                    // The per-user try means a failed query for one user is logged at debug level
                    // and the loop continues with the next user.
                    try
                    {
                        UMSUserConfigFaxSerial faxSerial = umsUserManager.QueryFax(serialUser.ObjectGuid, false);
                        if (faxSerial != null)
                        {
                            // Only a private calling-number source sets FaxNumber; any other
                            // source, or a null result, leaves the user's existing FaxNumber as it
                            // was.
                            if (faxSerial.FaxCallingNumberSource == ATUserUmsCallingNumberSource.calling_number_private)
                            {
                                serialUser.FaxNumber = faxSerial.FaxNumber;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogConfig.Generic.LOG_DEBUG("ExtendedSearchUMS.GetUserWithFax", ex);
                    }
                }
                // The same list instance is returned, with its entries modified in place.
                return a_userList;
            }
            catch (Exception ex)
            {
                LogConfig.Generic.LOG_ERROR("ExtendedSearchUMSHelper.GetUserWithFax", ex);
                return a_userList;
            }
        }
    }
}
