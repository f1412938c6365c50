/*
 * Moves user configuration between three forms: user and UMS manager serials, CFG objects that
 * back the dialogs, and string-keyed generic parameter bags (ATVisualParamGeneric). The
 * CreateParamObject methods load a serial and copy it into a CFGUser through InitParamObject. They
 * then add virtual lines from the telephony action manager and unified-messaging numbers through
 * InitParamObjectUMS. CreateGenericParm flattens a CFG object into a bag, and GetCFGUserParm and
 * GetCFGPasswordResetParam rebuild it, so both sides must use the same keys and types.
 * CreateSerialObject_User and CreateSerialObject_UserUMS write edited values back, and a
 * fifteen-asterisk placeholder stands for an unchanged password throughout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Data;
using System.Collections.Specialized;
using System.Text.RegularExpressions;

using CALBEREL.Atlas;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config.Telephony;
using CALBEREL.Atlas.Visualization.Config.User;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Telephony.Config;
using CALBEREL.Atlas.Telephony.Fmc;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Runtime.InteropServices;
using CALBEREL.Atlas.UMS;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Resource;

namespace CALBEREL.Atlas.Visualization.Config
{
    using Config = CALBEREL.Atlas.Config;

    /// <summary>       
    /// Factory user.
    /// </summary> 
    internal static class FactoryUser
    {
        /// <summary>
        /// Email pattern shared by all calls, built and compiled once in the static constructor;
        /// CreateParamObject_PasswordReset uses it to decide whether automatic password mode is
        /// allowed.
        /// </summary>
        static readonly Regex regex;

        /// <summary>
        /// The pattern accepts a local part of letters, digits, underscore, dot or hyphen, then
        /// exactly one @, then zero or more dot-terminated host labels, a label of 2 to 63
        /// characters, a dot and a final part of 2 to 4 letters. IgnoreCase lets uppercase letters
        /// pass wherever lowercase ones are listed, and the anchors make the whole string match or
        /// nothing.
        /// </summary>
        static FactoryUser()
        {
            //
            // Regular Expression Pattern to check email adresses
            //
            regex = new Regex(@"^([0-9a-z_\.\-]+)(@{1})([0-9a-z_\-]+\.{1})*([0-9a-z_\-]{2,63})(\.)([a-z]{2,4})$", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        }

		#region CreateGenericParm

        /// <summary>
        /// Wraps the five base-container fields into a bag. A null Name is replaced by an empty
        /// string on a_parm itself, so the caller's object changes too. ValuesChanged is set to
        /// false after the bag is built, unlike the other two overloads, which leave it at whatever
        /// the constructor sets.
        /// </summary>
        internal static ATVisualParamGeneric CreateGenericParm(string a_containerID, CFGBaseContainer a_parm)
        {
            Dictionary<string, ATVisualGenericParameter> hash = new Dictionary<string, ATVisualGenericParameter>();
            if (a_parm.Name == null)
            {
                a_parm.Name = "";
            }
            hash.Add("Name", new ATVisualGenericParameter("Name", "System.String", a_parm.Name));
            hash.Add("Description", new ATVisualGenericParameter("Description", "System.String", a_parm.Description));
            hash.Add("ModifyTimeStamp", new ATVisualGenericParameter("ModifyTimeStamp", "System.DateTime", a_parm.ModifyTimeStamp));
            hash.Add("ParentGuid", new ATVisualGenericParameter("ParentGuid", "System.String", a_parm.ParentGuid));
            hash.Add("ObjectGuid", new ATVisualGenericParameter("ObjectGuid", "System.String", a_parm.ObjectGuid));
            ATVisualParamGeneric paramGeneric = new ATVisualParamGeneric(hash);
            paramGeneric.ValuesChanged = false;
            return paramGeneric;
        }

        /// <summary>
        /// Flattens a password-reset object. GetCFGPasswordResetParam reads these keys back, so any
        /// renamed key or changed type here must be matched there. RequiredPasswordComplexity is
        /// stored as its int value, and the reader converts it back to the enum.
        /// </summary>
        internal static ATVisualParamGeneric CreateGenericParm(string containerID, CFGPasswordReset cfgPasswordReset)
        {
            Dictionary<string, ATVisualGenericParameter> retValue = new Dictionary<string, ATVisualGenericParameter>();

            retValue.Add("Password", new ATVisualGenericParameter("Password", "System.String", cfgPasswordReset.Password));
            retValue.Add("PasswordConfirm", new ATVisualGenericParameter("PasswordConfirm", "System.String", cfgPasswordReset.PasswordConfirm));
            retValue.Add("PasswordModeAutomatic", new ATVisualGenericParameter("PasswordModeAutomatic", "System.Boolean", cfgPasswordReset.PasswordModeAutomatic));
            retValue.Add("PasswordModeAutomaticAllowed", new ATVisualGenericParameter("PasswordModeAutomaticAllowed", "System.Boolean", cfgPasswordReset.PasswordModeAutomaticAllowed));
            retValue.Add("PasswordModeManual", new ATVisualGenericParameter("PasswordModeManual", "System.Boolean", cfgPasswordReset.PasswordModeManual));
            retValue.Add("RequiredPasswordComplexity", new ATVisualGenericParameter("RequiredPasswordComplexity", "System.Int32", (int)cfgPasswordReset.RequiredPasswordComplexity));
            retValue.Add("SendMailFailedMessage", new ATVisualGenericParameter("SendMailFailedMessage", "System.String", cfgPasswordReset.SendMailFailedMessage));
            retValue.Add("UpdateInDatabase", new ATVisualGenericParameter("UpdateInDatabase", "System.Boolean", cfgPasswordReset.UpdateInDatabase));

            return new ATVisualParamGeneric(retValue);
        }

        /// <summary>
        /// Flattens a CFGUser into a bag, keyed by field name, that GetCFGUserParm reads key for
        /// key. ParentGuid comes from a_containerID rather than from a_parm. GetCFGUserParm later
        /// uses it both as the rebuilt object's parent and to look up password complexity. Number
        /// sources travel as ints next to their number strings, and virtual lines travel as a
        /// DataSet.
        /// </summary>
        internal static ATVisualParamGeneric CreateGenericParm(string a_containerID, CFGUser a_parm)
        {
            Dictionary<string, ATVisualGenericParameter> hash = new Dictionary<string, ATVisualGenericParameter>();

            hash.Add("AccountName", new ATVisualGenericParameter("AccountName", "System.String", a_parm.AccountName));
            hash.Add("AllowWindowsLogin", new ATVisualGenericParameter("AllowWindowsLogin", "System.Boolean", a_parm.AllowWindowsLogin));
            hash.Add("AllowXServerLogin", new ATVisualGenericParameter("AllowXServerLogin", "System.Boolean", a_parm.AllowXServerLogin));
            hash.Add("AllowOtherLogin", new ATVisualGenericParameter("AllowOtherLogin", "System.Boolean", a_parm.AllowOtherLogin));
            hash.Add("Description", new ATVisualGenericParameter("Description", "System.String", a_parm.Description));
            hash.Add("FirstName", new ATVisualGenericParameter("FirstName", "System.String", a_parm.FirstName));
            hash.Add("Interlock", new ATVisualGenericParameter("Interlock", "System.Boolean", a_parm.Interlock));
            hash.Add("InterlockDescr", new ATVisualGenericParameter("InterlockDescr", "System.String", a_parm.InterlockDescr));
            hash.Add("LastName", new ATVisualGenericParameter("LastName", "System.String", a_parm.LastName));
            hash.Add("Company", new ATVisualGenericParameter("Company", "System.String", a_parm.Company));
            hash.Add("Country", new ATVisualGenericParameter("Country", "System.String", a_parm.Country));
            hash.Add("Department", new ATVisualGenericParameter("Department", "System.String", a_parm.Department));
            hash.Add("Email", new ATVisualGenericParameter("Email", "System.String", a_parm.Email));
            hash.Add("FaxNumber", new ATVisualGenericParameter("FaxNumber", "System.String", a_parm.FaxNumber));
            hash.Add("HomeOfficeNumber", new ATVisualGenericParameter("HomeOfficeNumber", "System.String", a_parm.HomeOfficeNumber));
            hash.Add("HomePhoneNumber", new ATVisualGenericParameter("HomePhoneNumber", "System.String", a_parm.HomePhoneNumber));
            hash.Add("MobileTelephoneNumber", new ATVisualGenericParameter("MobileTelephoneNumber", "System.String", a_parm.MobileTelephoneNumber));
            hash.Add("Position", new ATVisualGenericParameter("Position", "System.String", a_parm.Position));
            hash.Add("PostalCode", new ATVisualGenericParameter("PostalCode", "System.String", a_parm.PostalCode));
            hash.Add("Salutation", new ATVisualGenericParameter("Salutation", "System.String", a_parm.Salutation));
            hash.Add("Street", new ATVisualGenericParameter("Street", "System.String", a_parm.Street));
            hash.Add("City", new ATVisualGenericParameter("City", "System.String", a_parm.City));
            hash.Add("TelephoneNumber", new ATVisualGenericParameter("TelephoneNumber", "System.String", a_parm.TelephoneNumber));
            hash.Add("Title", new ATVisualGenericParameter("Title", "System.String", a_parm.Title));
            hash.Add("UserDefined1", new ATVisualGenericParameter("UserDefined1", "System.String", a_parm.UserDefined1));
            hash.Add("UserDefined2", new ATVisualGenericParameter("UserDefined2", "System.String", a_parm.UserDefined2));
            hash.Add("UserDefined3", new ATVisualGenericParameter("UserDefined3", "System.String", a_parm.UserDefined3));
            hash.Add("UserDefined4", new ATVisualGenericParameter("UserDefined4", "System.String", a_parm.UserDefined4));
            hash.Add("ParentGuid", new ATVisualGenericParameter("ParentGuid", "System.String", a_containerID));
            hash.Add("Password", new ATVisualGenericParameter("Password", "System.String", a_parm.Password));
            hash.Add("PasswordConfirm", new ATVisualGenericParameter("PasswordConfirm", "System.String", a_parm.PasswordConfirm));
            hash.Add("RoomNumber", new ATVisualGenericParameter("RoomNumber", "System.String", a_parm.RoomNumber));
            hash.Add("WindowsAccountName", new ATVisualGenericParameter("WindowsAccountName", "System.String", a_parm.WindowsAccountName));
            hash.Add("SystemID", new ATVisualGenericParameter("SystemID", "System.String", a_parm.SystemID));
            hash.Add("SystemType", new ATVisualGenericParameter("SystemType", "System.String", a_parm.SystemType));
            hash.Add("PrimaryLineSource", new ATVisualGenericParameter("PrimaryLineSource", "System.Int32", a_parm.PrimaryLineSource));
            hash.Add("ModifyTimeStamp", new ATVisualGenericParameter("ModifyTimeStamp", "System.DateTime", a_parm.ModifyTimeStamp));
            // Virtual lines become a one-table DataSet here. GetCFGUserParm turns that table back
            // into a collection through SetLineData and CreateVirtualLineCollection.
            hash.Add("VirtualLines", new ATVisualGenericParameter("VirtualLines", "System.Data.DataSet", CreateGenericParmVLines(a_parm.VirtualLines)));
            hash.Add("LoginSystemTypeList", new ATVisualGenericParameter("LoginSystemTypeList", "System.Collections.Hashtable", a_parm.LoginSystemTypeList));
            hash.Add("AuthUserLocked", new ATVisualGenericParameter("AuthUserLocked", "System.Boolean", a_parm.AuthUserLocked));
            hash.Add("AuthUserUnlockDateTime", new ATVisualGenericParameter("AuthUserUnlockDateTime", "System.DateTime", a_parm.AuthUserUnlockDateTime));
            hash.Add("Language", new ATVisualGenericParameter("Language", "System.String", a_parm.Language));
            hash.Add("RelationshipRoleAssistant", new ATVisualGenericParameter("RelationshipRoleAssistant", "System.Boolean", a_parm.RelationshipRoleAssistant));
            hash.Add("RelationshipRoleVip", new ATVisualGenericParameter("RelationshipRoleVip", "System.Boolean", a_parm.RelationshipRoleVip));
            hash.Add("XmppAddress", new ATVisualGenericParameter("XmppAddress", "System.String", a_parm.XmppAddress));
            hash.Add("UserMailBoxSource", new ATVisualGenericParameter("UserMailBoxSource", "System.Int32", a_parm.CfgUserMailBoxUserGroupId));
            // A null mailbox user name is normalized to empty on a_parm itself before it is
            // stored, so the caller's object is changed as well.
            if (a_parm.CfgUserMailBoxUserName == null)
            {
                a_parm.CfgUserMailBoxUserName = "";
            }
            hash.Add("UserMailBoxName", new ATVisualGenericParameter("UserMailBoxName", "System.String", a_parm.CfgUserMailBoxUserName));
            hash.Add("SMSSenderNumberSource", new ATVisualGenericParameter("SMSSenderNumberSource", "System.Int32", a_parm.CfgUserSmsSenderCallNumberGroupId));
            hash.Add("SMSSenderNumber", new ATVisualGenericParameter("SMSSenderNumber", "System.String", a_parm.CfgUserSmsSenderCallNumber));
            hash.Add("SMSReceiverNumberSource", new ATVisualGenericParameter("SMSSenderNumberSource", "System.Int32", a_parm.CfgUserSmsReceiverCallNumberGroupId));
            hash.Add("SMSReceiverNumber", new ATVisualGenericParameter("SMSSenderNumber", "System.String", a_parm.CfgUserSmsReceiverCallNumber));
            hash.Add("UMSFaxNumberSource", new ATVisualGenericParameter("UMSFaxNumberSource", "System.Int32", a_parm.CfgUserFaxGroupId));
            hash.Add("UMSFaxNumber", new ATVisualGenericParameter("UMSFaxNumber", "System.String", a_parm.CfgUserFaxNumber));
            hash.Add("VMCallNumberSource", new ATVisualGenericParameter("VMCallNumberSource", "System.Int32", a_parm.CfgUserVoiceMailCallGroupId));
            hash.Add("VMCallNumber", new ATVisualGenericParameter("VMCallNumber", "System.String", a_parm.CfgUserVoiceMailCallNumber));
            hash.Add("VMDirectAccessSource", new ATVisualGenericParameter("VMDirectAccessSource", "System.Int32", a_parm.CfgUserDirectAccessGroupId));
            // This key includes a trailing space, and GetCFGUserParm reads it with the same
            // spelling, so the two places must change together.
            hash.Add("VMDirectAccessNumber ", new ATVisualGenericParameter("VMDirectAccessNumber ", "System.String", a_parm.CfgUserDirectAccessCallNumber));
            hash.Add("Photo", new ATVisualGenericParameter("Photo", "System.String", a_parm.Photo));

            ATVisualParamGeneric paramGeneric = new ATVisualParamGeneric(hash);

            return paramGeneric;
        }

        /// <summary>
        /// Converts the virtual-line collection into a single-table DataSet that a grid can edit.
        /// Guids are stored as strings, and the name column takes its name from the localized
        /// ResX.Ids_VLinesName. The three flag columns at the end have defaults; the others start
        /// as DBNull on any row added without values.
        /// </summary>
        private static DataSet CreateGenericParmVLines(CFGVirtualLineCollectionParam a_vLineCollection)
        {
            DataSet ds = new DataSet();
            DataTable table = new DataTable("VirtualLines");
            table.Columns.Add(new DataColumn(ResX.Ids_VLinesName, System.Type.GetType("System.String")));
            table.Columns.Add(new DataColumn("Guid", System.Type.GetType("System.String")));
            table.Columns.Add(new DataColumn("LineOwnerGuid", System.Type.GetType("System.String")));
            table.Columns.Add(new DataColumn("RealLineGuid", System.Type.GetType("System.String")));
            table.Columns.Add(new DataColumn("VirtualLineOwnerOpenMode", System.Type.GetType("System.Int32")));
            table.Columns.Add(new DataColumn("ChildIndex", System.Type.GetType("System.Int32")));
            table.Columns.Add(new DataColumn("AssignedUserAfterLogout", System.Type.GetType("System.Boolean")));
            table.Columns.Add(new DataColumn("DisplayInTeamAssistent", System.Type.GetType("System.Boolean")));
            table.Columns.Add(new DataColumn("LineInfo", System.Type.GetType("System.String")));
            table.Columns.Add(new DataColumn("RealLineName", System.Type.GetType("System.String")));
            // IsAnyDeviceLine, IsConferenceLine and DeleteVirtualLine default to false, so a row
            // added to this table without setting them still holds a bool. The (bool) casts in
            // GetVirtualLineParm and CreateVirtualLineCollection need that, because casting a
            // DBNull cell to bool throws InvalidCastException.
            DataColumn column = new DataColumn("IsAnyDeviceLine", System.Type.GetType("System.Boolean"));
            column.DefaultValue = false;
            table.Columns.Add(column);
            column = new DataColumn("IsConferenceLine", System.Type.GetType("System.Boolean"));
            column.DefaultValue = false;
            table.Columns.Add(column);
            column = new DataColumn("DeleteVirtualLine", System.Type.GetType("System.Boolean"));
            column.DefaultValue = false;
            table.Columns.Add(column);
            ds.Tables.Add(table);
            // One row is added per entry in the collection's VirtualLines dictionary, in that
            // dictionary's enumeration order.
            foreach (CFGVirtualLineParm virtualLine in a_vLineCollection.VirtualLines.Values)
            {
                DataRow row = ds.Tables[0].NewRow();
                row[ResX.Ids_VLinesName] = virtualLine.Name;
                row["Guid"] = virtualLine.Guid.ToString();
                row["LineOwnerGuid"] = virtualLine.LineOwnerGuid.ToString();
                row["RealLineGuid"] = virtualLine.RealLineGuid.ToString();
                row["VirtualLineOwnerOpenMode"] = virtualLine.VirtualLineOwnerOpenMode;
                row["ChildIndex"] = virtualLine.ChildIndex;
                row["AssignedUserAfterLogout"] = virtualLine.AssignedUserAfterLogout;
                row["DisplayInTeamAssistent"] = virtualLine.DisplayInTeamAssistent;
                row["LineInfo"] = virtualLine.LineInfo;
                row["RealLineName"] = virtualLine.RealLineName;
                row["IsAnyDeviceLine"] = virtualLine.IsAnyDeviceLine;
                row["IsConferenceLine"] = virtualLine.IsConferenceLine;
                // Every loaded line starts as not deleted. CreateVirtualLineCollection later sends
                // rows with this flag set into RemovedLines instead of the kept list.
                row["DeleteVirtualLine"] = false;
                ds.Tables[0].Rows.Add(row);
            }
            // AcceptChanges marks all loaded rows as Unchanged, so a row's RowState tells edits,
            // additions and deletions made afterwards apart from the initial load.
            ds.Tables[0].AcceptChanges();
            return ds;
        }

        #endregion

		#region CreateParamObject

        /// <summary>
        /// Prepares the password-reset dialog object. Automatic mode is allowed only when the user
        /// exists and has an email that matches the static pattern after trimming. With no user
        /// manager, or no stored user for a_objectID, the flag stays false and complexity stays
        /// Letter. Four fields get labels; the other members keep their constructor values.
        /// </summary>
        internal static IATVisualParamObject CreateParamObject_PasswordReset(string a_actionID, string a_containerID, string a_objectID, object a_objectInfo)
        {
            IATUserManager manager = Config.Base.User.UserManager;
            bool isvalidmailaddress = false;
            ATUserPasswordComplexity requiredPasswordComplexity = ATUserPasswordComplexity.Letter;

            ATGuid objectGuid = new ATGuid(a_objectID);
            // UserExists is checked first, so UserGet is only called for a stored user. Both the
            // email test and the complexity lookup depend on that check.
            if (manager != null && manager.UserExists(objectGuid, ATUserIncludeFlag.Serial, false, ATUserIncludeFlag.None))
            {
                //
                // get email address of user
                //
                string emailAddress = manager.UserGet(objectGuid, ATUserIncludeFlag.Serial, false, ATUserIncludeFlag.None).Email;
                // A null email gives false without calling the regex. Trim drops surrounding
                // whitespace, so an address padded with spaces can still match.
                isvalidmailaddress = emailAddress != null && regex.IsMatch(emailAddress.Trim());
                requiredPasswordComplexity = manager.GetRequiredPasswordComplexity(new ATGuid(a_objectID));
            }
            // GetCFGPasswordResetParam rebuilds this object by passing the
            // PasswordModeAutomaticAllowed value in the same first constructor position, with
            // complexity as the second argument.
            CFGPasswordReset paramObject = new CFGPasswordReset(isvalidmailaddress, requiredPasswordComplexity);
            paramObject.SetParameterInfo(new ATVisualParameterInfo("Password", ResX.Ids_NewPassword, false));
            paramObject.SetParameterInfo(new ATVisualParameterInfo("PasswordConfirm", ResX.Ids_PasswordConfirm, false));
            paramObject.SetParameterInfo(new ATVisualParameterInfo("PasswordModeAutomatic", ResX.Ids_ActionUserPasswordReset_PasswordModeAutomatic, true));
            paramObject.SetParameterInfo(new ATVisualParameterInfo("PasswordModeManual", ResX.Ids_ActionUserPasswordReset_PasswordModeManual, true));
            //
            return paramObject;
        }

        /// <summary>
        /// Loads an existing user for the properties dialog and returns null when the user manager
        /// finds no serial for a_objectID. Otherwise it builds a CFGUser with lookup tables, lock
        /// state, SIP user name and directory info, and fills it through InitParamObject. It then
        /// derives the primary-line source from the telephony module's virtual lines, loads UMS
        /// numbers, and calls AddChangeListener as the final step.
        /// </summary>
        internal static IATVisualParamObject CreateParamObject_User(string a_actionID, string a_containerID, string a_objectID)
        {
            ATGuid guid = ATGuid.Parse(a_objectID);
            IATUserManager manager = Config.Base.User.UserManager;
            ATUserSerial serial = manager.UserGet(guid, ATUserIncludeFlag.Serial, false, ATUserIncludeFlag.None);
            ATGuid parentGuid = new ATGuid(a_containerID);
            // An empty container id is replaced by the user's own parent. a_containerID is
            // rewritten as well, so the virtual-line and UMS lookups below query the container the
            // user really belongs to.
            if (parentGuid.IsEmptyGuid && serial != null)
            {
                parentGuid = serial.ParentObjectGuid;
                a_containerID = parentGuid.ToString();
            }
            if (serial != null)
            {
                // When there is no virtual-line manager or no user data, this path returns empty
                // credentials rather than null.
                ATTFmcSipSoftphoneData sipSoftphoneData = GetSipSoftphoneDataDeserialize(serial.ObjectGuid);

                ATUserPasswordComplexity requiredPasswordComplexity = GetRequiredPasswordComplexity(new ATGuid(a_objectID));

                // Falls back to 6 when the UMS configuration chain is missing or throws.
                int voicemailPinMinLength = GetVoicemailPinMinLength();

                // The constructor receives the authentication methods, primary-line codes and
                // languages used by the dialog's choice lists. Parent and object ids come from the
                // serial, not from the possibly rewritten a_containerID.
                CFGUser paramObject = new CFGUser(serial.ParentObjectGuid.ToString(), serial.ObjectGuid.ToString(), GetAuthentificationMethods(), GetPrimaryLineSourceList(), requiredPasswordComplexity, voicemailPinMinLength, GetUserLanguages(), serial.AuthUserLocked, serial.AuthUserUnlockDateTime);

                paramObject.SIPUsername = sipSoftphoneData.UserName;

                paramObject.DCObjectInfo = DirectoryConnector.DCService.Instance.GetObjectInfo(serial.ObjectGuid);

                //
                // Init Object
                //
                InitParamObject(a_actionID, paramObject, manager, serial);

                try
                {
                    // Resolves the virtual-line action manager by module and name. A missing
                    // module surfaces as ATModuleNotFoundException, which the catch below turns
                    // into TelephonyNotAvailable and which skips the primary-line derivation.
                    IATVisualActionManager telephonyConfig = Loader.ATLoaderServices.GetObject("ConfigModule", "ActionManager.TelConfig.ActionManagerVirtualLine") as IATVisualActionManager;

                    if (manager != null)
                    {
                        // Fetches the user's virtual lines through the named action. The
                        // primary-line source is then chosen from the codes in
                        // GetPrimaryLineSourceList: a synced user number gives 1, a dynamic
                        // primary line gives 3, a primary virtual line with non-empty LineInfo
                        // gives 2, and anything else gives 0. Example: SyncUserNumber false,
                        // DynamicPrimaryLine false and a primary LineInfo of length 4 give 2.
                        // OldPrimaryLineSource keeps the same value.
                        paramObject.VirtualLines = (CFGVirtualLineCollectionParam)telephonyConfig.GetActionParameter(a_containerID, a_objectID, "VirtualLine.ActionGetVirtualLines");
                        //
                        // PrimaryLineSource
                        //
                        if (paramObject.VirtualLines.SyncUserNumber)
                        {
                            paramObject.PrimaryLineSource = 1;
                        }
                        else
                        {
                            if (paramObject.VirtualLines.DynamicPrimaryLine)
                            {
                                paramObject.PrimaryLineSource = 3;
                            }
                            else
                            {
                                // GetPrimaryVirtualLine must return a line whose LineInfo is not
                                // null. An empty LineInfo counts as no line and gives source 0.
                                if (paramObject.VirtualLines.GetPrimaryVirtualLine().LineInfo.Length > 0)
                                {
                                    paramObject.PrimaryLineSource = 2;
                                }
                                else
                                {
                                    paramObject.PrimaryLineSource = 0;
                                }
                            }
                        }
                        paramObject.OldPrimaryLineSource = paramObject.PrimaryLineSource;
                    }
                }
                catch (ATModuleNotFoundException)
                {
                    // Without the telephony module the object is still returned. VirtualLines
                    // keeps its constructor value and PrimaryLineSource is not derived.
                    paramObject.TelephonyNotAvailable = true;
                }

                //
                // InitParamObjectUMS
                //
                InitParamObjectUMS(a_objectID, a_containerID, paramObject);

                // AddChangeListener is called only after every field, including the UMS values,
                // has been assigned. GetCFGUserParm does the same, but only for
                // User.ActionProperties.
                paramObject.AddChangeListener();

                return paramObject;
            }

            return null;
        }

        /// <summary>
        /// Builds the object used to create a user. Here a_objectID names the parent container, not
        /// a user: UserGetNew gets it as the parent and a freshly generated guid as the object id.
        /// SystemID and SystemType start empty. The UMS setup runs with the empty guid as user id
        /// and a_objectID as container, so only the availability flags are set and no numbers are
        /// loaded.
        /// </summary>
        internal static IATVisualParamObject CreateParamObject_UserNew(string a_actionID, string a_containerID, string a_objectID, object a_objectInfo)
        {
            ATGuid guid = ATGuid.Parse(a_objectID);
            ATUserSerial serial = null;
            IATUserManager manager = Config.Base.User.UserManager;
            serial = manager.UserGetNew(guid, ATGuid.NewGuid());

            // Password complexity is looked up by the parent container's guid, because that is the
            // only stored id at this point.
            ATUserPasswordComplexity requiredPasswordComplexity = GetRequiredPasswordComplexity(guid);
            int voicemailPinMinLength = GetVoicemailPinMinLength();
            CFGUser paramObject = new CFGUser(serial.ParentObjectGuid.ToString(), serial.ObjectGuid.ToString(), GetAuthentificationMethods(), GetPrimaryLineSourceList(), requiredPasswordComplexity, voicemailPinMinLength, GetUserLanguages());
            paramObject.SystemID = "";
            paramObject.SystemType = "";

            InitParamObject(a_actionID, paramObject, manager, serial);

            IATVisualActionManager telephonyConfig = Loader.ATLoaderServices.GetObject("ConfigModule", "ActionManager.TelConfig.ActionManagerVirtualLine") as IATVisualActionManager;

            if (manager != null)
            {
                // Only the action call is guarded. A missing telephony module sets
                // TelephonyNotAvailable and leaves the virtual lines unset.
                try
                {
                    paramObject.VirtualLines = (CFGVirtualLineCollectionParam)telephonyConfig.GetActionParameter(a_containerID, a_objectID, "VirtualLine.ActionGetVirtualLines");
                }
                catch (ATModuleNotFoundException)
                {
                    paramObject.TelephonyNotAvailable = true;
                }
            }

            //
            // InitParamObjectUMS
            //
            InitParamObjectUMS(ATGuid.EmptyGuid().ToString(), a_objectID, paramObject);

            // Unlike the properties path, no primary-line source is derived here and no change
            // listener is attached before returning.
            return paramObject;
        }

        /// <summary>
        /// Prepares the voicemail PIN change dialog with empty PIN fields and their labels. Nothing
        /// is read from UMS and no action id check is made.
        /// </summary>
        internal static IATVisualParamObject CreateParamObject_VoicemailPinChange(string a_actionID, string a_containerID, string a_objectID, object a_objectInfo)
        {
            CFGVoicemailPinChange paramObject = new CFGVoicemailPinChange();

            InitParamObject(a_actionID, paramObject);

            return paramObject;
        }

        /// <summary>
        /// Builds a selection table of PBX lines with one unselected row per line. Each row is
        /// parented to the built-in directory container and typed Line.Object. A null list gives
        /// the table with its columns and no rows. Three column names come from localized
        /// resources, so any code that reads those columns must use the same ResX values.
        /// </summary>
        private static DataSet CreatePBXLineList(ArrayList a_pbxLines)
        {
            string ids_selectLineName = ResX.Ids_SelDlgLineName;
            string ids_selectLineCallNumber = ResX.Ids_SelDlgLineCallNumber;
            string ids_selectLinePBX = ResX.Ids_SelDlgLinePBX;

            DataSet retValue = new DataSet();
            DataTable table = retValue.Tables.Add();

            table.Columns.Add(new DataColumn("Selected", Type.GetType("System.Boolean")));
            table.Columns.Add(new DataColumn("ObjectID", Type.GetType("System.String")));
            table.Columns.Add(new DataColumn("ParentID", Type.GetType("System.String")));
            table.Columns.Add(new DataColumn("ObjectType", Type.GetType("System.String")));
            table.Columns.Add(new DataColumn(ids_selectLineName, Type.GetType("System.String")));
            table.Columns.Add(new DataColumn(ids_selectLineCallNumber, Type.GetType("System.String")));
            table.Columns.Add(new DataColumn(ids_selectLinePBX, Type.GetType("System.String")));

            if (a_pbxLines != null)
            {
                // The foreach casts each element to ATTPBXLineObjectSerial, so an ArrayList
                // holding any other type throws InvalidCastException part way through.
                foreach (ATTPBXLineObjectSerial line in a_pbxLines)
                {
                    DataRow row = table.NewRow();
                    row["Selected"] = false;
                    row["ObjectID"] = line.Guid;
                    row["ParentID"] = ATDirectoryServices.ContainerBuiltinGuid;
                    row["ObjectType"] = "Line.Object";
                    row[ids_selectLineName] = line.Name;
                    row[ids_selectLineCallNumber] = line.LineAddress;
                    row[ids_selectLinePBX] = line.PBXGuid.ToString();
                    table.Rows.Add(row);
                }
            }

            return retValue;
        }

        #endregion

		#region CreateSerialObject

        /// <summary>
        /// Turns an edited CFGUser into an ATUserSerial for saving. Only User.ActionNew, where
        /// a_objectID is the parent container, and User.ActionProperties, where a_containerID and
        /// a_objectID name the existing user, are handled. Any other id throws
        /// NotImplementedException before a serial exists. Both branches then share the field copy,
        /// login-mode encoding, other-system id and Windows SID resolution. The method also writes
        /// back into a_visObj: SystemType, WindowsAccountName and PasswordChanged can all change.
        /// </summary>
        internal static ATUserSerial CreateSerialObject_User(string a_actionID, string a_containerID, string a_objectID, IATUserManager a_userManager, CFGUser a_visObj)
        {
            ATUserSerial serial = null;

            switch (a_actionID)
            {
                case "User.ActionNew":
                    ATGuid parentObjectGuid = new ATGuid(a_objectID);
                    // A user created directly under a branch is placed in that branch's default
                    // config group instead. An empty guid skips the branch lookup.
                    if (!parentObjectGuid.Equals(ATGuid.EmptyGuid()) && Config.Base.Branch.IsBranch(parentObjectGuid))
                    {
                        //
                        // parentObjectGuid is a branch, so get ConfigGroupDefault-guid form this branch  
                        //
                        parentObjectGuid = Config.Base.Branch.BranchManager.BranchQuery(parentObjectGuid, false).GuidConfigGroupDefault;
                    }

                    // The new user's id comes from a_visObj.ObjectGuid, so whatever id the edited
                    // object carries becomes the stored one.
                    serial = a_userManager.UserGetNew(parentObjectGuid, new ATGuid(a_visObj.ObjectGuid));

                    // At least one of first or last name must contain non-whitespace text. The
                    // check runs after the serial is obtained but before any field is set on it.
                    if (String.IsNullOrWhiteSpace(a_visObj.FirstName) && String.IsNullOrWhiteSpace(a_visObj.LastName))
                    {
                        Config.Base.Exceptions.ThrowWrongParameter("ids_lastName", "ids_firstName");
                    }

                    serial.ObjectName = "";
                    // The account name is trimmed, and a null name becomes empty. The properties
                    // branch below does the same.
                    if (a_visObj.AccountName != null)
                    {
                        serial.AccountName = a_visObj.AccountName.Trim();
                    }
                    else
                    {
                        serial.AccountName = "";
                    }

                    serial.Interlock = false;
                    serial.InterlockDescr = "";

                    if (a_visObj.Password != null)
                    {
                        // The placeholder means the password was left unchanged, so only a newly
                        // typed password must equal its confirmation. Example: Password abc with
                        // PasswordConfirm abd throws; the placeholder passes with any
                        // confirmation. A null Password skips both checks.
                        if (!a_visObj.Password.Equals("***************") && !a_visObj.Password.Equals(a_visObj.PasswordConfirm))
                        {
                            Config.Base.Exceptions.ThrowWrongConfirmation("ids_password", "ids_passwordConfirm");
                        }

                        // For a new user, the password is set only when it was really typed. A
                        // null password or the placeholder leaves the serial's own value.
                        if (!a_visObj.Password.Equals("***************"))
                        {
                            serial.Password = a_visObj.Password;
                        }
                    }
                    break;

                case "User.ActionProperties":
                    // A serial for the existing container and user ids is obtained through
                    // UserGetNew, and the editable fields are copied into it below.
                    serial = a_userManager.UserGetNew(new ATGuid(a_containerID), new ATGuid(a_objectID));
                    serial.ObjectName = "";
                    if (a_visObj.AccountName != null)
                    {
                        serial.AccountName = a_visObj.AccountName.Trim();
                    }
                    else
                    {
                        serial.AccountName = "";
                    }

                    // Unlike the new-user branch, which clears interlock, the interlock flag and
                    // text come from the edited object.
                    serial.Interlock = a_visObj.Interlock;
                    serial.InterlockDescr = a_visObj.InterlockDescr;

                    if (a_visObj.Password != null)
                    {
                        if (!a_visObj.Password.Equals("***************") && !a_visObj.Password.Equals(a_visObj.PasswordConfirm))
                        {
                            Config.Base.Exceptions.ThrowWrongConfirmation("ids_password", "ids_passwordConfirm");
                        }

                        // The serial's password is cleared here whatever was entered. A change is
                        // reported only through a_visObj.PasswordChanged.
                        serial.Password = string.Empty;

                        // PasswordChanged is set when the text is not the placeholder, the user
                        // exists, and the hash returned by UserGetPasswordHash differs byte for
                        // byte from an MD5 over the UTF-16 little-endian bytes of the typed
                        // password. Typing the current password again therefore leaves the flag
                        // false.
                        if (!a_visObj.Password.Equals("***************")
                            && a_userManager.UserExists(new ATGuid(a_objectID), ATUserIncludeFlag.Serial, false, ATUserIncludeFlag.None)
                            && !a_userManager.UserGetPasswordHash(new ATGuid(a_objectID), 0).SequenceEqual(MD5.Create().ComputeHash(Encoding.Unicode.GetBytes(a_visObj.Password))))
                        {
                            a_visObj.PasswordChanged = true;
                        }
                    }
                    break;

                default:
                    throw new NotImplementedException(a_actionID);
            }

            // From here both actions share the copy of descriptive, contact and profile fields.
            // The edited ModifyTimeStamp is passed through unchanged, and XmppAddress is stored as
            // XmppAccount.
            serial.ModifyTimeStamp = a_visObj.ModifyTimeStamp;
            serial.Description = a_visObj.Description;

            serial.FirstName = a_visObj.FirstName;
            serial.LastName = a_visObj.LastName;
            serial.RoomNumber = a_visObj.RoomNumber;
            serial.TelephoneNumber = a_visObj.TelephoneNumber;
            serial.MobileTelephoneNumber = a_visObj.MobileTelephoneNumber;
            serial.Company = a_visObj.Company;
            serial.Country = a_visObj.Country;
            serial.City = a_visObj.City;
            serial.Department = a_visObj.Department;
            serial.Email = a_visObj.Email;
            serial.FaxNumber = a_visObj.FaxNumber;
            serial.HomeOfficeNumber = a_visObj.HomeOfficeNumber;
            serial.HomePhoneNumber = a_visObj.HomePhoneNumber;
            serial.MobileTelephoneNumber = a_visObj.MobileTelephoneNumber;
            serial.Position = a_visObj.Position;
            serial.PostalCode = a_visObj.PostalCode;
            serial.Salutation = a_visObj.Salutation;
            serial.Street = a_visObj.Street;
            serial.Title = a_visObj.Title;
            serial.UserDefined1 = a_visObj.UserDefined1;
            serial.UserDefined2 = a_visObj.UserDefined2;
            serial.UserDefined3 = a_visObj.UserDefined3;
            serial.UserDefined4 = a_visObj.UserDefined4;
            serial.Language = a_visObj.Language;
            serial.RelationshipRole = a_visObj.RelationshipRole;

            serial.XmppAccount = a_visObj.XmppAddress;

            // The built-in administrator account must keep both Windows and XServer login.
            // Clearing either throws with Ids_AdminAccountAllow before LoginMode is written.
            if (a_objectID == ATServices.UserXSAtlasAdminGuid.ToString())
            {
                if (!a_visObj.AllowWindowsLogin || !a_visObj.AllowXServerLogin)
                {
                    throw new Exception(ResX.Ids_AdminAccountAllow);
                }
            }

            // LoginMode is built by adding the enum value of each enabled login kind.
            // InitParamObject decodes it with a bitwise AND for each kind, so these three lines
            // and those three tests must stay paired. Example: Windows and XServer enabled and
            // Other disabled give System + XServer + None.
            serial.LoginMode = a_visObj.AllowWindowsLogin ? ((int)ATUserLoginMode.System) : ((int)ATUserLoginMode.None);
            serial.LoginMode += a_visObj.AllowXServerLogin ? ((int)ATUserLoginMode.XServer) : ((int)ATUserLoginMode.None);
            serial.LoginMode += a_visObj.AllowOtherLogin ? ((int)ATUserLoginMode.OtherSystem) : ((int)ATUserLoginMode.None);

            if (a_visObj.AllowOtherLogin)
            {
                if (a_visObj.SystemType != null)
                {
                    // InitParamObject lists a system type that is not in the known list under a
                    // key prefixed with §. Removing every § here turns such a key back into the
                    // plain type before it is stored.
                    if (a_visObj.SystemType.IndexOf("§") >= 0)
                    {
                        a_visObj.SystemType = a_visObj.SystemType.Replace("§", "");
                    }
                }

                // Stored as type, colon, id. Example: SystemType §Ext with SystemID 42 becomes
                // Ext:42, which InitParamObject splits again at the first colon. A null SystemType
                // or SystemID adds an empty string through concatenation.
                string value = a_visObj.SystemType + ":" + a_visObj.SystemID;

                // The list is cleared first, so at most one other-system id is kept. With other
                // login disabled, the list ends up empty.
                serial.ListOtherSystemIds.Clear();
                serial.ListOtherSystemIds.Add(value);
            }
            else
            {
                serial.ListOtherSystemIds.Clear();
            }

            if (a_visObj.WindowsAccountName != null)
            {
                if (a_visObj.WindowsAccountName.Length > 0)
                {
                    // A non-empty Windows account name is resolved through ActionResolveWindowsSid
                    // with empty container and object ids. On success, the resolved name replaces
                    // the typed one in a_visObj and its SID string goes into the serial. On any
                    // other result, the error object's message is thrown. A null or empty name
                    // leaves WindowsSid as the serial already holds it.
                    CFGResolveWindowsSidParm sidResolver = new CFGResolveWindowsSidParm();
                    sidResolver.WindowsSid = a_visObj.WindowsAccountName;
                    IATVisualActionResult actionResult = new ActionResolveWindowsSid().Execute(ATGuid.EmptyGuid().ToString(), ATGuid.EmptyGuid().ToString(), sidResolver);
                    if (actionResult.Result == ATVisualServices.EnActionResult.Ok)
                    {
                        a_visObj.WindowsAccountName = ((CFGResolveWindowsSidParm)actionResult.Param).WindowsSid;
                        serial.WindowsSid = ATSID.CreateFromName(a_visObj.WindowsAccountName).ToString();
                    }
                    else
                    {
                        throw new Exception(ResX.Ids_EmptyResource(((ATVisualParamObjectError)actionResult.Param).Message));
                    }
                }
            }
            return serial;
        }

        /// <summary>
        /// Writes the UMS fax, SMS and voicemail number settings for a user. For each section, the
        /// current UMS serial is fetched, its source and number fields are overwritten from
        /// a_cfgUser, and Modify is called. A UMSException is logged and rethrown, so a fax failure
        /// stops the SMS and voicemail updates that follow it.
        /// </summary>
        internal static void CreateSerialObject_UserUMS(string a_objectID, string a_containerID, CFGUser a_cfgUser)
        {
            // The same three feature tests, a licensed installation feature plus the function
            // listed in the container's config group, appear in InitParamObjectUMS. Changing one
            // set without the other lets the dialog show a section that is never saved, or the
            // reverse.
            ATConfigGroup configGroup = Config.Base.Branch.BranchManager.ConfigGroupQuery(new ATGuid(a_containerID), true, true, false);

            bool UMSFaxEnabled = (ATInstallation.HasFeature(ATInstallationFeatures.Fax)) && configGroup.Functions.Contains("Fax");

            bool UMSSmsEnabled = (ATInstallation.HasFeature(ATInstallationFeatures.SMS)) && configGroup.Functions.Contains("Sms");

            bool UMSVoicemailEnabled = (ATInstallation.HasFeature(ATInstallationFeatures.Voicemail)) && configGroup.Functions.Contains("Voicemail");

            IUMSUserManager manager = Config.Base.UM.UMSUserManager;

            if (UMSFaxEnabled)
            {
                UMSUserConfigFaxSerial serial = GetFaxConfigSerializer(a_objectID);

                // The int group ids are cast straight back to the enum. They came from this enum
                // in InitParamObjectUMS or from the defaults in GetCFGUserParm.
                serial.FaxCallingNumberSource = (ATUserUmsCallingNumberSource)a_cfgUser.CfgUserFaxGroupId;
                serial.FaxNumber = a_cfgUser.CfgUserFaxNumber;
                try
                {
                    manager.Modify(serial, true);
                }
                catch (UMSException ex)
                {
                    Config.LogConfig.Generic.LOG_ERROR("FactoryUser.CreateSerialObject_UserUMS.Fax", ex);
                    throw;
                }
            }

            if (UMSSmsEnabled)
            {
                UMSUserConfigSMSSerial serial2 = GetSMSConfigSerializer(a_objectID);
                serial2.SmsNotificationCallingNumber = a_cfgUser.CfgUserSmsReceiverCallNumber;
                serial2.SmsNotificationCallingNumberSource = (ATUserUmsCallingNumberSource)a_cfgUser.CfgUserSmsReceiverCallNumberGroupId;
                serial2.SmsSenderCallingNumber = a_cfgUser.CfgUserSmsSenderCallNumber;
                serial2.SmsSenderCallingNumberSource = (ATUserUmsCallingNumberSource)a_cfgUser.CfgUserSmsSenderCallNumberGroupId;
                try
                {
                    manager.Modify(serial2, true);
                }
                catch (UMSException ex2)
                {
                    Config.LogConfig.Generic.LOG_ERROR("FactoryUser.CreateSerialObject_UserUMS.SMS", ex2);
                    throw;
                }
            }

            if (UMSVoicemailEnabled)
            {
                UMSUserConfigVoiceMailSerial serial3 = GetVoiceMailConfigSerializer(a_objectID);
                serial3.RemoteAccessCallingNumber = a_cfgUser.CfgUserDirectAccessCallNumber;
                serial3.RemoteAccessCallingNumberSource = (ATUserUmsCallingNumberSource)a_cfgUser.CfgUserDirectAccessGroupId;
                serial3.VoiceMailCallingNumberSource = (ATUserUmsCallingNumberSource)a_cfgUser.CfgUserVoiceMailCallGroupId;
                serial3.VoiceMailCallingNumber = a_cfgUser.CfgUserVoiceMailCallNumber;
                // The mailbox access mode travels in CfgUserMailBoxUserGroupId and is cast to
                // UMSMailBoxAccountTypeEnum, unlike the calling-number sources.
                serial3.MailBoxAccessMode = (UMSMailBoxAccountTypeEnum)a_cfgUser.CfgUserMailBoxUserGroupId;
                serial3.MailBoxAccessUserName = a_cfgUser.CfgUserMailBoxUserName;
                try
                {
                    manager.Modify(serial3, true);
                }
                catch (UMSException ex3)
                {
                    Config.LogConfig.Generic.LOG_ERROR("FactoryUser.CreateSerialObject_UserUMS.Voice", ex3);
                    throw;
                }
            }
        }

        /// <summary>
        /// Rebuilds the virtual-line collection from the edited table. Rows with DeleteVirtualLine
        /// false go, keyed by guid, into the kept list, and flagged rows go into RemovedLines.
        /// ListDictionary.Add and Hashtable.Add throw on a repeated guid, which is logged and
        /// rethrown like any other row error. PrimaryLineNumberChanged is set whenever at least one
        /// line is kept; with none kept it keeps the constructor's value.
        /// </summary>
        private static CFGVirtualLineCollectionParam CreateVirtualLineCollection(DataSet a_dsVLines)
        {
            ListDictionary virtualLines = new ListDictionary();
            Hashtable removedLines = new Hashtable();

            try
            {
                foreach (DataRow r in a_dsVLines.Tables[0].Rows)
                {
                    if ((bool)r["DeleteVirtualLine"] == false)
                    {
                        CFGVirtualLineParm parm = GetVirtualLineParm(r);
                        virtualLines.Add(parm.Guid, parm);
                    }
                    else
                    {
                        CFGVirtualLineParm parm = GetVirtualLineParm(r);
                        removedLines.Add(parm.Guid, parm);
                    }
                }
            }
            catch (Exception ex)
            {
                Config.LogConfig.Generic.LOG_ERROR("FactoryUser.CreateVirtualLineCollection", ex);
                throw;
            }

            CFGVirtualLineCollectionParam parmLines = new CFGVirtualLineCollectionParam(virtualLines, false);
            parmLines.RemovedLines = removedLines;
            if (virtualLines.Count > 0) parmLines.PrimaryLineNumberChanged = true;
            return parmLines;
        }

        /// <summary>
        /// Maps each authentication method's SystemType to its Description for the CFGUser
        /// constructor. Hashtable.Add throws ArgumentException if two methods share a SystemType.
        /// </summary>
        private static Hashtable GetAuthentificationMethods()
        {
            Hashtable hash = new Hashtable();
            AuthentificationMethodCollection authentificationMethods = ATAuthenticationServices.AuthentificationMethods;
            foreach (IATAuthentificationMethod method in authentificationMethods)
            {
                hash.Add(method.SystemType, method.Description);
            }
            return hash;
        }

        /// <summary>
        /// Gets the cfg password reset parm.
        /// </summary>
        /// <param name="paramGeneric">The param generic.</param>
        /// <returns></returns>
        internal static CFGPasswordReset GetCFGPasswordResetParam(ATVisualParamGeneric paramGeneric)
        {
            // Rebuilds the reset object from the bag written by the CFGPasswordReset overload of
            // CreateGenericParm. Complexity arrives as an int: Convert.ToInt32 accepts a boxed int
            // or numeric text, and Enum.Parse of its decimal string returns that value even when
            // no enum member has it. The (bool) casts throw InvalidCastException on non-bool
            // values.
            CFGPasswordReset retValue = new CFGPasswordReset(
                 (bool)paramGeneric.GetParamValue("PasswordModeAutomaticAllowed"),
                 (ATUserPasswordComplexity)Enum.Parse(typeof(ATUserPasswordComplexity), Convert.ToInt32(paramGeneric.GetParamValue("RequiredPasswordComplexity")).ToString()));
            retValue.Password = (string)paramGeneric.GetParamValue("Password");
            retValue.PasswordConfirm = (string)paramGeneric.GetParamValue("PasswordConfirm");
            retValue.PasswordModeAutomatic = (bool)paramGeneric.GetParamValue("PasswordModeAutomatic");
            retValue.UpdateInDatabase = (bool)paramGeneric.GetParamValue("UpdateInDatabase");

            return retValue;
        }

        /// <summary>
        /// Rebuilds a CFGUser from the bag written by the CFGUser overload of CreateGenericParm.
        /// The object guid is the empty guid, and the authentication and line-source tables are
        /// empty, so the result carries edited values rather than dialog lookups. Photo, the roles
        /// and XmppAddress are optional keys checked with ContainsParam. Number sources fall back
        /// to defaults when parsing fails, and virtual lines are refreshed from telephony and
        /// rebuilt. Primary-line source 2 with no kept line throws.
        /// </summary>
        internal static CFGUser GetCFGUserParm(ATVisualParamGeneric a_genericParm, string a_actionID)
        {
            // Complexity is resolved for ParentGuid, the container id the bag was created with.
            ATUserPasswordComplexity requiredPasswordComplexity = GetRequiredPasswordComplexity(new ATGuid(a_genericParm.GetParamValue("ParentGuid") as string));
            int voicemailPinMinLength = GetVoicemailPinMinLength();
            CFGUser paramObject = new CFGUser(a_genericParm.GetParamValue("ParentGuid").ToString(), ATGuid.EmptyGuid().ToString(), new Hashtable(), new Hashtable(), requiredPasswordComplexity, voicemailPinMinLength, GetUserLanguages(), (bool)a_genericParm.GetParamValue("AuthUserLocked"), (DateTime)a_genericParm.GetParamValue("AuthUserUnlockDateTime"));
            // The timestamp is relabeled as UTC without converting its ticks, so the clock reading
            // stays the same whatever kind it arrived with.
            paramObject.ModifyTimeStamp = DateTime.SpecifyKind((DateTime)a_genericParm.GetParamValue("ModifyTimeStamp"), DateTimeKind.Utc);
            paramObject.AccountName = a_genericParm.GetParamValue("AccountName") as string;
            paramObject.Description = a_genericParm.GetParamValue("Description") as string;
            paramObject.FirstName = a_genericParm.GetParamValue("FirstName") as string;
            paramObject.LastName = a_genericParm.GetParamValue("LastName") as string;
            paramObject.Company = a_genericParm.GetParamValue("Company") as string;
            paramObject.Country = a_genericParm.GetParamValue("Country") as string;
            paramObject.Department = a_genericParm.GetParamValue("Department") as string;
            paramObject.Email = a_genericParm.GetParamValue("Email") as string;
            paramObject.FaxNumber = a_genericParm.GetParamValue("FaxNumber") as string;
            paramObject.HomeOfficeNumber = a_genericParm.GetParamValue("HomeOfficeNumber") as string;
            paramObject.HomePhoneNumber = a_genericParm.GetParamValue("HomePhoneNumber") as string;
            paramObject.MobileTelephoneNumber = a_genericParm.GetParamValue("MobileTelephoneNumber") as string;
            paramObject.Position = a_genericParm.GetParamValue("Position") as string;
            paramObject.PostalCode = a_genericParm.GetParamValue("PostalCode") as string;
            paramObject.Salutation = a_genericParm.GetParamValue("Salutation") as string;
            paramObject.Street = a_genericParm.GetParamValue("Street") as string;
            paramObject.City = a_genericParm.GetParamValue("City") as string;
            paramObject.TelephoneNumber = a_genericParm.GetParamValue("TelephoneNumber") as string;
            paramObject.Title = a_genericParm.GetParamValue("Title") as string;
            paramObject.UserDefined1 = a_genericParm.GetParamValue("UserDefined1") as string;
            paramObject.UserDefined2 = a_genericParm.GetParamValue("UserDefined2") as string;
            paramObject.UserDefined3 = a_genericParm.GetParamValue("UserDefined3") as string;
            paramObject.UserDefined4 = a_genericParm.GetParamValue("UserDefined4") as string;
            paramObject.Interlock = (bool)a_genericParm.GetParamValue("Interlock");
            paramObject.InterlockDescr = a_genericParm.GetParamValue("InterlockDescr") as string;
            paramObject.Password = a_genericParm.GetParamValue("Password") as string;
            paramObject.PasswordConfirm = a_genericParm.GetParamValue("PasswordConfirm") as string;
            paramObject.RoomNumber = a_genericParm.GetParamValue("RoomNumber") as string;
            paramObject.AllowWindowsLogin = (bool)a_genericParm.GetParamValue("AllowWindowsLogin");
            paramObject.AllowXServerLogin = (bool)a_genericParm.GetParamValue("AllowXServerLogin");
            paramObject.AllowOtherLogin = (bool)a_genericParm.GetParamValue("AllowOtherLogin");
            paramObject.SystemID = a_genericParm.GetParamValue("SystemID") as string;
            paramObject.SystemType = a_genericParm.GetParamValue("SystemType") as string;
            paramObject.Language = a_genericParm.GetParamValue("Language") as string;

            if (a_genericParm.ContainsParam("Photo"))
            {
                paramObject.Photo = a_genericParm.GetParamValue("Photo") as string;
            }

            // Roles may arrive as booleans or as text. Convert.ToString turns a bool into True or
            // False, which bool.TryParse accepts. Missing, blank or unparsable values all give
            // false. Example: a stored true becomes the text True and parses back to true.
            string sAssistantRole = (a_genericParm.ContainsParam("RelationshipRoleAssistant") && (!string.IsNullOrWhiteSpace(Convert.ToString(a_genericParm.GetParamValue("RelationshipRoleAssistant"))))) ? Convert.ToString(a_genericParm.GetParamValue("RelationshipRoleAssistant")) : string.Empty;
            string sVipRole = (a_genericParm.ContainsParam("RelationshipRoleVip") && (!string.IsNullOrWhiteSpace(Convert.ToString(a_genericParm.GetParamValue("RelationshipRoleVip"))))) ? Convert.ToString(a_genericParm.GetParamValue("RelationshipRoleVip")) : string.Empty;
            bool outRoleValue = false;
            paramObject.RelationshipRoleAssistant = bool.TryParse(sAssistantRole, out outRoleValue) && outRoleValue;
            if (bool.TryParse(sVipRole, out outRoleValue))
            {
                paramObject.RelationshipRoleVip = outRoleValue;
            }
            else
            {
                paramObject.RelationshipRoleVip = false;
            }

            string xmppAddress = null;
            if (a_genericParm.ContainsParam("XmppAddress"))
            {
                xmppAddress = a_genericParm.GetParamValue("XmppAddress") as string;
            }
            // Falls back to the account name when no non-blank XMPP address was supplied.
            if (String.IsNullOrWhiteSpace(xmppAddress) && a_genericParm.ContainsParam("AccountName"))
            {
                xmppAddress = a_genericParm.GetParamValue("AccountName") as string;
            }

            // Only the text before the first @ is kept, and the configured XMPP domain is
            // appended. Example: user1@other becomes user1@ followed by XmppDomain. With neither
            // key present, or with a null account name, the address stays null.
            paramObject.XmppAddress = xmppAddress == null ? null : (xmppAddress.Split('@')[0] + "@" + ATGeneralSettingsManager.Instance.XmppDomain);

            try
            {
                // Any failure, including a null value whose ToString throws or non-numeric text,
                // falls back to 0, the no-line code.
                paramObject.PrimaryLineSource = Convert.ToInt32(a_genericParm.GetParamValue("PrimaryLineSource").ToString());
            }
            catch
            {
                paramObject.PrimaryLineSource = 0;
            }

            #region UMS parameter
            try
            {
                // A parse failure sets the mailbox mode to System. Each calling-number source
                // below falls back to UserPrivate in the same way.
                paramObject.CfgUserMailBoxUserGroupId = Convert.ToInt32(a_genericParm.GetParamValue("UserMailBoxSource").ToString());
            }
            catch
            {
                paramObject.CfgUserMailBoxUserGroupId = (int)UMSMailBoxAccountTypeEnum.System;
            }

            paramObject.CfgUserMailBoxUserName = a_genericParm.GetParamValue("UserMailBoxName") as string;
            /******************************************************************************/
            /* VM Call Source
            /******************************************************************************/
            try
            {
                paramObject.CfgUserVoiceMailCallGroupId = Convert.ToInt32(a_genericParm.GetParamValue("VMCallNumberSource").ToString());
            }
            catch
            {
                paramObject.CfgUserVoiceMailCallGroupId = (int)ATUserUmsCallingNumberSource.UserPrivate;
            }
            paramObject.CfgUserVoiceMailCallNumber = a_genericParm.GetParamValue("VMCallNumber") as string;

            try
            {
                paramObject.CfgUserDirectAccessGroupId = Convert.ToInt32(a_genericParm.GetParamValue("VMDirectAccessSource").ToString());
            }
            catch
            {
                paramObject.CfgUserDirectAccessGroupId = (int)ATUserUmsCallingNumberSource.UserPrivate;
            }
            paramObject.CfgUserDirectAccessCallNumber = a_genericParm.GetParamValue("VMDirectAccessNumber ") as string;

            try
            {
                paramObject.CfgUserFaxGroupId = Convert.ToInt32(a_genericParm.GetParamValue("UMSFaxNumberSource").ToString());
            }
            catch
            {
                paramObject.CfgUserFaxGroupId = (int)ATUserUmsCallingNumberSource.UserPrivate;
            }
            paramObject.CfgUserFaxNumber = a_genericParm.GetParamValue("UMSFaxNumber") as string;
            /******************************************************************************/
            /* Handle SMS numbers (CallingSource/CallingNumber are now different
                                   values for SMS sender number and SMS receiver number)
            /******************************************************************************/
            try
            {
                paramObject.CfgUserSmsSenderCallNumberGroupId = Convert.ToInt32(a_genericParm.GetParamValue("SMSSenderNumberSource").ToString());
            }
            catch
            {
                paramObject.CfgUserSmsSenderCallNumberGroupId = (int)ATUserUmsCallingNumberSource.UserPrivate;
            }
            paramObject.CfgUserSmsSenderCallNumber = a_genericParm.GetParamValue("SMSSenderNumber") as string;

            try
            {
                paramObject.CfgUserSmsReceiverCallNumberGroupId = Convert.ToInt32(a_genericParm.GetParamValue("SMSReceiverNumberSource").ToString());
            }
            catch
            {
                paramObject.CfgUserSmsReceiverCallNumberGroupId = (int)ATUserUmsCallingNumberSource.UserPrivate;
            }
            paramObject.CfgUserSmsReceiverCallNumber = a_genericParm.GetParamValue("SMSReceiverNumber") as string;
            #endregion

            /******************************************************************************/
            /* Windows-Account-Name
            /******************************************************************************/
            paramObject.WindowsAccountName = a_genericParm.GetParamValue("WindowsAccountName") as string;
            /**********************************/
            /* virtual lines
             * /*********************************/
            DataSet dsVirtualLines = (DataSet)a_genericParm.GetParamValue("VirtualLines");
            // SetLineData must run before CreateVirtualLineCollection. It fills LineInfo and
            // RealLineName on every row from telephony, and GetVirtualLineParm casts LineInfo to
            // string, which fails on a DBNull cell.
            SetLineData(ref dsVirtualLines);
            paramObject.VirtualLines = CreateVirtualLineCollection(dsVirtualLines);
            // Source 2 needs at least one kept line. When the table is empty or every row is
            // marked deleted, the removed guids are logged and Ids_NoLineDefined is thrown.
            // Example: two rows both flagged DeleteVirtualLine with source 2 fail here.
            if (paramObject.PrimaryLineSource == 2 && paramObject.VirtualLines != null && paramObject.VirtualLines.VirtualLines.Count == 0)
            {
                #region TEST LOGGING
                if (paramObject.VirtualLines.RemovedLines != null)
                {
                    LogConfig.Generic.LOG_ERROR("FactoryUser.GetCFGUserParm", new ATFormatString("Zu löschende Leitungen: {0}", paramObject.VirtualLines.RemovedLines.Count));
                    foreach (ATGuid g in paramObject.VirtualLines.RemovedLines.Keys)
                    {
                        LogConfig.Generic.LOG_ERROR("FactoryUser.GetCFGUserParm", new ATFormatString("Leitungs-Guid: {0}", g));
                    }
                }
                #endregion
                throw new Exception(ResX.Ids_NoLineDefined);
            }

            // Only the properties action gets a change listener here, matching the object that
            // CreateParamObject_User returns for that dialog.
            if (a_actionID.Equals("User.ActionProperties"))
            {
                paramObject.AddChangeListener();
            }

            return paramObject;
        }

        private static UMSUserConfigFaxSerial GetFaxConfigSerializer(string a_objectID)
        {
            return Config.Base.UM.UMSUserManager.QueryFax(new ATGuid(a_objectID), false);
        }

        /// <summary>
        /// Defines the four primary-line source codes that CreateParamObject_User derives and
        /// GetCFGUserParm checks. 0 pairs with Ids_PrimaryLineSourceNoLine, 1 with
        /// Ids_PrimaryLineSourceGeneric, 2 with Ids_PrimaryLineSourceOther and 3 with
        /// Ids_PrimaryLineSourceDynamic.
        /// </summary>
        private static Hashtable GetPrimaryLineSourceList()
        {
            Hashtable primaryLineSourceList = new Hashtable();
            primaryLineSourceList.Add(0, ResX.Ids_PrimaryLineSourceNoLine);
            primaryLineSourceList.Add(1, ResX.Ids_PrimaryLineSourceGeneric);
            primaryLineSourceList.Add(2, ResX.Ids_PrimaryLineSourceOther);
            primaryLineSourceList.Add(3, ResX.Ids_PrimaryLineSourceDynamic);
            return primaryLineSourceList;
        }

        /// <summary>
        /// Asks the user manager for the complexity of the given object or container. Without a
        /// manager it falls back to Letter, the same default that CreateParamObject_PasswordReset
        /// starts from.
        /// </summary>
        private static ATUserPasswordComplexity GetRequiredPasswordComplexity(ATGuid objectOrContainerGuid)
        {
            IATUserManager manager = null;
            ATUserPasswordComplexity requiredPasswordComplexity = ATUserPasswordComplexity.Letter;

            if ((manager = Config.Base.User.UserManager) != null)
            {
                requiredPasswordComplexity = manager.GetRequiredPasswordComplexity(objectOrContainerGuid);
            }
            return requiredPasswordComplexity;
        }

        private static UMSUserConfigSMSSerial GetSMSConfigSerializer(string a_objectID)
        {
            return Config.Base.UM.UMSUserManager.QuerySms(new ATGuid(a_objectID));
        }

        /// <summary>
        /// Builds the language choices from an entry with the empty key, labelled
        /// Ids_UserLanguageDefault, followed by the sorted available languages. The final
        /// ToDictionary throws ArgumentException if an available language also uses the empty key
        /// or a key repeats.
        /// </summary>
        private static Dictionary<string, string> GetUserLanguages()
        {
            return new Dictionary<string, string>(new Dictionary<string, string>(new Dictionary<string, string> { { "", ResX.Ids_UserLanguageDefault } }.ToDictionary(k => k.Key, v => v.Value)).Concat(Config.Base.Language.GetAvailableLanguagesSorted()).ToDictionary(k => k.Key, v => v.Value));
        }

        /// <summary>
        /// Returns null when the telephony configuration manager is not available.
        /// GetSipSoftphoneDataDeserialize treats that as having no SIP data.
        /// </summary>
        private static IATTVirtualLineManager GetVirtualLineManager()
        {
            IATTConfigManager telephonyConfig = ConfigVisTelephonyServices.GetTelephonyConfigManager();
            if (telephonyConfig != null)
            {
                return telephonyConfig.VirtualLineManager;
            }
            return null;
        }

        /// <summary>
        /// Reads one grid row back into a CFGVirtualLineParm. Unparsable owner or real-line guids
        /// become the empty guid. A bad Guid cell, or a DBNull in any of the cast columns, throws
        /// up to CreateVirtualLineCollection, which logs and rethrows.
        /// </summary>
        private static CFGVirtualLineParm GetVirtualLineParm(DataRow a_row)
        {
            CFGVirtualLineParm parm = new CFGVirtualLineParm((int)a_row["ChildIndex"]);
            parm.Name = a_row["Name"].ToString();
            parm.Guid = new ATGuid(a_row["Guid"].ToString());
            try
            {
                parm.LineOwnerGuid = new ATGuid(a_row["LineOwnerGuid"].ToString());
            }
            catch
            {
                parm.LineOwnerGuid = ATGuid.EmptyGuid();
            }
            try
            {
                parm.RealLineGuid = new ATGuid(a_row["RealLineGuid"].ToString());
            }
            catch
            {
                parm.RealLineGuid = ATGuid.EmptyGuid();
            }

            parm.LineInfo = (string)a_row["LineInfo"];
            parm.VirtualLineOwnerOpenMode = (int)a_row["VirtualLineOwnerOpenMode"];
            parm.AssignedUserAfterLogout = (bool)a_row["AssignedUserAfterLogout"];
            parm.DisplayInTeamAssistent = (bool)a_row["DisplayInTeamAssistent"];
            parm.IsAnyDeviceLine = (bool)a_row["IsAnyDeviceLine"];
            parm.IsConferenceLine = (bool)a_row["IsConferenceLine"];
            return parm;
        }

        private static UMSUserConfigVoiceMailSerial GetVoiceMailConfigSerializer(string a_objectID)
        {
            return Config.Base.UM.UMSUserManager.QueryVoiceMail(new ATGuid(a_objectID));
        }

        /// <summary>
        /// Reads the minimum PIN length from the UMS phone-access common settings. A null anywhere
        /// along that chain, or any exception, gives 6.
        /// </summary>
        private static int GetVoicemailPinMinLength()
        {
            try
            {
                IUMSManagerConfig manager = null;
                if ((manager = Config.Base.UM.UMSManagerConfig) != null)
                {
                    IUMSPhoneAccessManager managerPhoneAccess = null;
                    if ((managerPhoneAccess = manager.ManagerPhoneAccess) != null)
                    {
                        UMSPACommonSerial paSerial = null;
                        if ((paSerial = managerPhoneAccess.QueryCommon()) != null)
                        {
                            return paSerial.PINMinLength;
                        }
                    }
                }
            }
            catch
            { }

            return 6;
        }

        /// <summary>
        /// Sets empty PIN fields and attaches labels to m_pin and m_pinConfirm; a_actionID is not
        /// consulted.
        /// </summary>
        private static void InitParamObject(string a_actionID, CFGVoicemailPinChange a_visualObj)
        {
            //
            // Objectspecific parameters
            //
            a_visualObj.Pin = "";
            a_visualObj.PinConfirm = "";
            //
            // Add objectparameters to objectinfo
            //
            string sVisName;
            ATVisualParameterInfo visInfo = null;
            //
            sVisName = ResX.Ids_NewVoicemailPin;
            visInfo = new ATVisualParameterInfo("m_pin", sVisName, false);
            a_visualObj.SetParameterInfo(visInfo);
            sVisName = ResX.Ids_VoicemailPinConfirm;
            visInfo = new ATVisualParameterInfo("m_pinConfirm", sVisName, false);
            a_visualObj.SetParameterInfo(visInfo);
        }

        /// <summary>
        /// Copies a user serial into the dialog object and attaches display metadata for each
        /// field. It decodes account data, login flags and the other-system id, masks the passwords
        /// when the user already exists, and sets labels and visibility through SetParameterInfo.
        /// Only User.ActionNew and User.ActionProperties are accepted. Any other action throws
        /// NotImplementedException after all other metadata has been applied.
        /// </summary>
        private static void InitParamObject(string a_actionID, CFGUser a_visualObj, IATUserManager a_manager, ATUserSerial a_from)
        {
            a_visualObj.ModifyTimeStamp = a_from.ModifyTimeStamp;
            a_visualObj.Name = a_from.ObjectName;
            a_visualObj.Description = a_from.Description;
            a_visualObj.AccountName = a_from.AccountName;
            // A stored SID is shown as its account name. If resolution throws, both name and SID
            // are blanked instead of failing the load.
            if (a_from.WindowsSid.Length > 0)
            {
                try
                {
                    a_visualObj.WindowsAccountName = ATSID.Create(a_from.WindowsSid).Name;
                    a_visualObj.WindowsAccountSid = a_from.WindowsSid;
                }
                catch
                {
                    a_visualObj.WindowsAccountName = "";
                    a_visualObj.WindowsAccountSid = "";
                }
            }
            else
            {
                a_visualObj.WindowsAccountName = "";
                a_visualObj.WindowsAccountSid = "";
            }
            // Each login kind is recovered by masking LoginMode with its enum value, the inverse
            // of the additions in CreateSerialObject_User.
            a_visualObj.AllowWindowsLogin = ((a_from.LoginMode & (int)ATUserLoginMode.System) > 0) ? true : false;
            a_visualObj.AllowXServerLogin = ((a_from.LoginMode & (int)ATUserLoginMode.XServer) > 0) ? true : false;
            a_visualObj.AllowOtherLogin = ((a_from.LoginMode & (int)ATUserLoginMode.OtherSystem) > 0) ? true : false;
            // Only the first other-system id is shown, split at its first colon: Ext:42 gives type
            // Ext and id 42. A colon at index 0, or none at all, leaves type and id unchanged. A
            // type missing from LoginSystemTypeList is added under §type with the display text
            // <type>, and CreateSerialObject_User strips the § again.
            if (a_from.ListOtherSystemIds.Count > 0)
            {
                IEnumerator st = a_from.ListOtherSystemIds.GetEnumerator();
                string other = "";
                if (st.MoveNext())
                {
                    other = (string)st.Current;
                }
                if (other.IndexOf(":", 0) > 0)
                {
                    a_visualObj.SystemType = other.Substring(0, other.IndexOf(":", 0));
                    a_visualObj.SystemID = other.Substring(other.IndexOf(":", 0) + 1);
                    if (!a_visualObj.LoginSystemTypeList.ContainsKey(a_visualObj.SystemType))
                    {
                        a_visualObj.LoginSystemTypeList.Add("§" + a_visualObj.SystemType, "<" + a_visualObj.SystemType + ">");
                    }
                }
            }

            a_visualObj.FirstName = a_from.FirstName;
            a_visualObj.LastName = a_from.LastName;
            a_visualObj.Interlock = a_from.Interlock;
            a_visualObj.InterlockDescr = a_from.InterlockDescr;
            a_visualObj.TelephoneNumber = a_from.TelephoneNumber;
            a_visualObj.MobileTelephoneNumber = a_from.MobileTelephoneNumber;
            a_visualObj.Company = a_from.Company;
            a_visualObj.Country = a_from.Country;
            a_visualObj.City = a_from.City;
            a_visualObj.Department = a_from.Department;
            a_visualObj.Email = a_from.Email;
            a_visualObj.FaxNumber = a_from.FaxNumber;
            a_visualObj.HomeOfficeNumber = a_from.HomeOfficeNumber;
            a_visualObj.HomePhoneNumber = a_from.HomePhoneNumber;
            a_visualObj.MobileTelephoneNumber = a_from.MobileTelephoneNumber;
            a_visualObj.Position = a_from.Position;
            a_visualObj.PostalCode = a_from.PostalCode;
            a_visualObj.Salutation = a_from.Salutation;
            a_visualObj.Street = a_from.Street;
            a_visualObj.Title = a_from.Title;
            a_visualObj.UserDefined1 = a_from.UserDefined1;
            a_visualObj.UserDefined2 = a_from.UserDefined2;
            a_visualObj.UserDefined3 = a_from.UserDefined3;
            a_visualObj.UserDefined4 = a_from.UserDefined4;
            a_visualObj.RoomNumber = a_from.RoomNumber;
            a_visualObj.Language = a_from.Language;
            a_visualObj.RelationshipRole = a_from.RelationshipRole;
            a_visualObj.XmppAddress = a_from.XmppAccount;
            a_visualObj.Password = "";
            a_visualObj.PasswordConfirm = "";
            // Existing users get the fifteen-asterisk placeholder in both password fields and the
            // SIP password. CreateSerialObject_User and SetSipSoftphoneCredentials treat that
            // exact text as unchanged. Users that do not exist yet keep empty password and
            // confirmation fields.
            if (a_manager.UserExists(a_from.ObjectGuid, ATUserIncludeFlag.Serial, false, ATUserIncludeFlag.None))
            {
                a_visualObj.Password = "***************";
                a_visualObj.PasswordConfirm = "***************";
                a_visualObj.SIPPassword = "***************";
            }
            a_visualObj.DesktopClientDisplayVersion = a_from.DesktopClientDisplayVersion;
            a_visualObj.MobileClientDisplayVersion = a_from.MobileClientDisplayVersion;

            //
            // Objectspecific parameters
            //
            string sVisName;
            ATVisualParameterInfo visInfo;

            visInfo = null;
            sVisName = ResX.Ids_Name;
            visInfo = new ATVisualParameterInfo("m_name", sVisName, false);
            // The name is shown read-only, while the account name below uses ReadOnlyNoModify.
            visInfo.VisualInfo = ATVisualServices.EnVisualInfo.ReadOnly;
            a_visualObj.SetParameterInfo(visInfo);

            visInfo = null;
            sVisName = ResX.Ids_Description;
            visInfo = new ATVisualParameterInfo("m_description", sVisName, false);
            a_visualObj.SetParameterInfo(visInfo);

            visInfo = null;
            sVisName = ResX.Ids_AccountName;
            visInfo = new ATVisualParameterInfo("AccountName", sVisName, false);
            visInfo.VisualInfo = ATVisualServices.EnVisualInfo.ReadOnlyNoModify;
            a_visualObj.SetParameterInfo(visInfo);

            visInfo = null;
            sVisName = ResX.Ids_WinAccountName;
            visInfo = new ATVisualParameterInfo("m_windowsAccountName", sVisName, false);
            a_visualObj.SetParameterInfo(visInfo);

            visInfo = null;
            sVisName = ResX.Ids_FirstName;
            visInfo = new ATVisualParameterInfo("m_firstName", sVisName, false);
            a_visualObj.SetParameterInfo(visInfo);

            visInfo = null;
            sVisName = ResX.Ids_LastName;
            visInfo = new ATVisualParameterInfo("m_lastName", sVisName, true);
            a_visualObj.SetParameterInfo(visInfo);

            visInfo = null;
            sVisName = ResX.Ids_TelephoneNumber;
            visInfo = new ATVisualParameterInfo("m_telephoneNumber", sVisName, false);
            a_visualObj.SetParameterInfo(visInfo);

            visInfo = null;
            sVisName = ResX.Ids_FaxNumber;
            visInfo = new ATVisualParameterInfo("m_faxNumber", sVisName, false);
            a_visualObj.SetParameterInfo(visInfo);

            visInfo = null;
            sVisName = ResX.Ids_MobileNumber;
            visInfo = new ATVisualParameterInfo("m_mobileTelephoneNumber", sVisName, false);
            a_visualObj.SetParameterInfo(visInfo);

            visInfo = null;
            sVisName = ResX.Ids_Email;
            visInfo = new ATVisualParameterInfo("m_email", sVisName, false);
            a_visualObj.SetParameterInfo(visInfo);

            visInfo = null;
            sVisName = ResX.Ids_HomeOffice;
            visInfo = new ATVisualParameterInfo("m_homeOfficeNumber", sVisName, false);
            a_visualObj.SetParameterInfo(visInfo);

            visInfo = null;
            sVisName = ResX.Ids_HomeNumber;
            visInfo = new ATVisualParameterInfo("m_homePhoneNumber", sVisName, false);
            a_visualObj.SetParameterInfo(visInfo);

            visInfo = null;
            sVisName = ResX.Ids_Company;
            visInfo = new ATVisualParameterInfo("m_company", sVisName, false);
            a_visualObj.SetParameterInfo(visInfo);

            visInfo = null;
            sVisName = ResX.Ids_Street;
            visInfo = new ATVisualParameterInfo("m_street", sVisName, false);
            a_visualObj.SetParameterInfo(visInfo);

            visInfo = null;
            sVisName = ResX.Ids_Department;
            visInfo = new ATVisualParameterInfo("m_department", sVisName, false);
            a_visualObj.SetParameterInfo(visInfo);

            visInfo = null;
            sVisName = ResX.Ids_PrimaryLineSource;
            visInfo = new ATVisualParameterInfo("m_primaryLineSource", sVisName, false);
            a_visualObj.SetParameterInfo(visInfo);

            visInfo = null;
            sVisName = ResX.Ids_PostalCode;
            visInfo = new ATVisualParameterInfo("m_postalCode", sVisName, false);
            a_visualObj.SetParameterInfo(visInfo);

            visInfo = null;
            sVisName = ResX.Ids_Salutation;
            visInfo = new ATVisualParameterInfo("m_salutation", sVisName, false);
            a_visualObj.SetParameterInfo(visInfo);

            visInfo = null;
            sVisName = ResX.Ids_City;
            visInfo = new ATVisualParameterInfo("m_city", sVisName, false);
            a_visualObj.SetParameterInfo(visInfo);

            visInfo = null;
            sVisName = ResX.Ids_Title;
            visInfo = new ATVisualParameterInfo("m_title", sVisName, false);
            a_visualObj.SetParameterInfo(visInfo);

            visInfo = null;
            sVisName = ResX.Ids_Country;
            visInfo = new ATVisualParameterInfo("m_country", sVisName, false);
            a_visualObj.SetParameterInfo(visInfo);

            visInfo = null;
            sVisName = ResX.Ids_Position;
            visInfo = new ATVisualParameterInfo("m_position", sVisName, false);
            a_visualObj.SetParameterInfo(visInfo);

            visInfo = null;
            sVisName = ResX.Ids_UserDef1;
            visInfo = new ATVisualParameterInfo("m_userDefined1", sVisName, false);
            a_visualObj.SetParameterInfo(visInfo);

            visInfo = null;
            sVisName = ResX.Ids_UserDef2;
            visInfo = new ATVisualParameterInfo("m_userDefined2", sVisName, false);
            a_visualObj.SetParameterInfo(visInfo);

            visInfo = null;
            sVisName = ResX.Ids_UserDef3;
            visInfo = new ATVisualParameterInfo("m_userDefined3", sVisName, false);
            a_visualObj.SetParameterInfo(visInfo);

            visInfo = null;
            sVisName = ResX.Ids_UserDef4;
            visInfo = new ATVisualParameterInfo("m_userDefined4", sVisName, false);
            a_visualObj.SetParameterInfo(visInfo);

            visInfo = null;
            sVisName = ResX.Ids_UserLanguage;
            visInfo = new ATVisualParameterInfo("Language", sVisName, true);
            a_visualObj.SetParameterInfo(visInfo);

            visInfo = new ATVisualParameterInfo("m_bInterlock", ResX.Ids_Interlock, false);
            a_visualObj.SetParameterInfo(visInfo);

            visInfo = new ATVisualParameterInfo("m_interlockDescr", ResX.Ids_InterlockDescr, false);
            a_visualObj.SetParameterInfo(visInfo);

            visInfo = new ATVisualParameterInfo("m_roomNumber", ResX.Ids_RoomNumber, false);
            a_visualObj.SetParameterInfo(visInfo);

            visInfo = new ATVisualParameterInfo("XmppAddressLocal", ResX.Ids_UserXmppAddress, true);
            a_visualObj.SetParameterInfo(visInfo);

            visInfo = new ATVisualParameterInfo("RelationshipRoleAssistant", ResX.Ids_UserRelationshipRoleAssistant, true);
            a_visualObj.SetParameterInfo(visInfo);
            visInfo = new ATVisualParameterInfo("RelationshipRoleVip", ResX.Ids_UserRelationshipRoleVip, true);
            a_visualObj.SetParameterInfo(visInfo);

            visInfo = new ATVisualParameterInfo("m_allowWinLogin", ResX.Ids_AllowWinLogin, true);
            a_visualObj.SetParameterInfo(visInfo);
            
            visInfo = new ATVisualParameterInfo("m_sipUsername", ResX.Ids_LiteralSIPUserName, false);
            // The SIP user name field is read-only and hidden unless SIP softphone configuration
            // is enabled in the config file.
            visInfo.VisualInfo = ATConfigFile.SipSoftphoneConfigurationEnabled ? ATVisualServices.EnVisualInfo.NotSet : ATVisualServices.EnVisualInfo.ReadOnlyAndInvisible;
            a_visualObj.SetParameterInfo(visInfo);

            visInfo = new ATVisualParameterInfo("m_sipPassword", ResX.Ids_LiteralSIPPassword, false);
            a_visualObj.SetParameterInfo(visInfo);

            // The other-system login fields are shown when any login system type is listed, or
            // when a non-blank SystemID was decoded above. Otherwise all three are read-only and
            // hidden.
            bool showOtherSystemTypes = a_visualObj.LoginSystemTypeList.Count > 0 || (a_visualObj.LoginSystemTypeList.Count == 0 && a_visualObj.SystemID != null && a_visualObj.SystemID.Trim() != "");

            visInfo = new ATVisualParameterInfo("m_allowOtherLogin", ResX.Ids_AllowOtherLogin, true);
            if (!showOtherSystemTypes)
            {
                visInfo.VisualInfo = ATVisualServices.EnVisualInfo.ReadOnlyAndInvisible;
            }
            a_visualObj.SetParameterInfo(visInfo);

            visInfo = new ATVisualParameterInfo("m_systemType", ResX.Ids_LoginOtherSystemType, false);
            if (!showOtherSystemTypes)
            {
                visInfo.VisualInfo = ATVisualServices.EnVisualInfo.ReadOnlyAndInvisible;
            }
            a_visualObj.SetParameterInfo(visInfo);

            visInfo = new ATVisualParameterInfo("m_systemID", ResX.Ids_LoginOtherSystemID, false);
            if (!showOtherSystemTypes)
            {
                visInfo.VisualInfo = ATVisualServices.EnVisualInfo.ReadOnlyAndInvisible;
            }
            a_visualObj.SetParameterInfo(visInfo);

            visInfo = new ATVisualParameterInfo("m_allowXServerLogin", ResX.Ids_AllowXServerLogin, true);
            a_visualObj.SetParameterInfo(visInfo);

            ATVisualParameterInfo visParamInfo = null;
            visParamInfo = new ATVisualParameterInfo("m_cfgUserDirectAccessCallNumber", ResX.Ids_CfgUserDirectAccesCallNumber, false);
            a_visualObj.SetParameterInfo(visParamInfo);
            visParamInfo = new ATVisualParameterInfo("m_cfgUserDirectAccessGroupID", null, false);
            a_visualObj.SetParameterInfo(visParamInfo);
            visParamInfo = new ATVisualParameterInfo("m_cfgUserFaxGroupID", null, false);
            a_visualObj.SetParameterInfo(visParamInfo);
            visParamInfo = new ATVisualParameterInfo("m_cfgUserFaxNumber", ResX.Ids_CfgUserFaxNumber, false);
            a_visualObj.SetParameterInfo(visParamInfo);
            visParamInfo = new ATVisualParameterInfo("m_cfgUserMailBoxUserGroupID", null, false);
            a_visualObj.SetParameterInfo(visParamInfo);
            visParamInfo = new ATVisualParameterInfo("m_cfgUserMailBoxUserName", ResX.Ids_CfgUserMailBoxUserName, false);
            a_visualObj.SetParameterInfo(visParamInfo);
            visParamInfo = new ATVisualParameterInfo("m_cfgUserSMSReceiverCallNumber", ResX.Ids_CfgUserSMSReceiverCallNumber, false);
            a_visualObj.SetParameterInfo(visParamInfo);
            visParamInfo = new ATVisualParameterInfo("m_cfgUserSMSReceiverCallNumberGroupID", null, false);
            a_visualObj.SetParameterInfo(visParamInfo);
            visParamInfo = new ATVisualParameterInfo("m_cfgUserSMSSenderCallNumber", ResX.Ids_CfgUserSMSSenderCallNumber, false);
            a_visualObj.SetParameterInfo(visParamInfo);
            visParamInfo = new ATVisualParameterInfo("m_cfgUserSMSSenderCallNumberGroupID", null, false);
            a_visualObj.SetParameterInfo(visParamInfo);
            visParamInfo = new ATVisualParameterInfo("m_cfgUserVoiceMailCallGroupID", null, false);
            a_visualObj.SetParameterInfo(visParamInfo);
            visParamInfo = new ATVisualParameterInfo("m_cfgUserVoiceMailCallNumber", ResX.Ids_CfgUserVoiceMailCallNumber, false);
            a_visualObj.SetParameterInfo(visParamInfo);

            // Both supported actions add the same two password labels. Any other action falls
            // through to the throw.
            switch (a_actionID)
            {
                case "User.ActionNew":

                    visInfo = new ATVisualParameterInfo("m_password", ResX.Ids_Password, false);
                    a_visualObj.SetParameterInfo(visInfo);

                    visInfo = new ATVisualParameterInfo("m_passwordConfirm", ResX.Ids_PasswordConfirm, false);
                    a_visualObj.SetParameterInfo(visInfo);
                    return;

                case "User.ActionProperties":

                    visInfo = new ATVisualParameterInfo("m_password", ResX.Ids_Password, false);
                    a_visualObj.SetParameterInfo(visInfo);

                    visInfo = new ATVisualParameterInfo("m_passwordConfirm", ResX.Ids_PasswordConfirm, false);
                    a_visualObj.SetParameterInfo(visInfo);

                    return;
            }
            throw new NotImplementedException(a_actionID);
        }

        /// <summary>
        /// Loads UMS numbers for the dialog and sets the availability flags. A feature counts as
        /// enabled only when it is licensed and listed among the container's config-group
        /// functions. For a real user id, each enabled section copies its source. It takes the
        /// number from the user's own field when the source is UserPrivate, and from the stored UMS
        /// setting otherwise. With the empty user id, only the flags are set.
        /// </summary>
        private static void InitParamObjectUMS(string a_userID, string a_containerID, CFGUser a_cfgUser)
        {
            ATConfigGroup configGroup = Config.Base.Branch.BranchManager.ConfigGroupQuery(new ATGuid(a_containerID), true, true, false);

            bool UMSFaxEnabled = (ATInstallation.HasFeature(ATInstallationFeatures.Fax)) && configGroup.Functions.Contains("Fax");

            bool UMSSmsEnabled = (ATInstallation.HasFeature(ATInstallationFeatures.SMS)) && configGroup.Functions.Contains("Sms");

            bool UMSVoicemailEnabled = (ATInstallation.HasFeature(ATInstallationFeatures.Voicemail)) && configGroup.Functions.Contains("Voicemail");

            if (a_userID != ATGuid.EmptyGuid().ToString())
            {
                if (UMSFaxEnabled)
                {
                    UMSUserConfigFaxSerial faxSerializer = GetFaxConfigSerializer(a_userID);
                    // Under UserPrivate, the fax number shown is the user's own FaxNumber, so
                    // InitParamObject must have copied it before this method runs.
                    if (faxSerializer.FaxCallingNumberSource == ATUserUmsCallingNumberSource.UserPrivate)
                    {
                        a_cfgUser.CfgUserFaxNumber = a_cfgUser.FaxNumber;
                    }
                    else
                    {
                        a_cfgUser.CfgUserFaxNumber = faxSerializer.FaxNumber;
                    }
                    a_cfgUser.CfgUserFaxGroupId = (int)faxSerializer.FaxCallingNumberSource;
                }
                if (UMSSmsEnabled)
                {
                    UMSUserConfigSMSSerial sMSConfigSerializer = GetSMSConfigSerializer(a_userID);
                    // Under UserPrivate, both the SMS receiver and sender numbers fall back to the
                    // mobile number. Each keeps its own source id.
                    if (sMSConfigSerializer.SmsNotificationCallingNumberSource == ATUserUmsCallingNumberSource.UserPrivate)
                    {
                        a_cfgUser.CfgUserSmsReceiverCallNumber = a_cfgUser.MobileTelephoneNumber;
                    }
                    else
                    {
                        a_cfgUser.CfgUserSmsReceiverCallNumber = sMSConfigSerializer.SmsNotificationCallingNumber;
                    }
                    a_cfgUser.CfgUserSmsReceiverCallNumberGroupId = (int)sMSConfigSerializer.SmsNotificationCallingNumberSource;

                    if (sMSConfigSerializer.SmsSenderCallingNumberSource == ATUserUmsCallingNumberSource.UserPrivate)
                    {
                        a_cfgUser.CfgUserSmsSenderCallNumber = a_cfgUser.MobileTelephoneNumber;
                    }
                    else
                    {
                        a_cfgUser.CfgUserSmsSenderCallNumber = sMSConfigSerializer.SmsSenderCallingNumber;
                    }
                    a_cfgUser.CfgUserSmsSenderCallNumberGroupId = (int)sMSConfigSerializer.SmsSenderCallingNumberSource;
                }
                if (UMSVoicemailEnabled)
                {
                    // Under UserPrivate, remote access shows the mobile number and voicemail
                    // calling shows the office TelephoneNumber.
                    UMSUserConfigVoiceMailSerial voiceMailSerializer = GetVoiceMailConfigSerializer(a_userID);
                    //
                    if (voiceMailSerializer.RemoteAccessCallingNumberSource == ATUserUmsCallingNumberSource.UserPrivate)
                    {
                        a_cfgUser.CfgUserDirectAccessCallNumber = a_cfgUser.MobileTelephoneNumber;
                    }
                    else
                    {
                        a_cfgUser.CfgUserDirectAccessCallNumber = voiceMailSerializer.RemoteAccessCallingNumber;
                    }
                    a_cfgUser.CfgUserDirectAccessGroupId = (int)voiceMailSerializer.RemoteAccessCallingNumberSource;
                    //
                    if (voiceMailSerializer.VoiceMailCallingNumberSource == ATUserUmsCallingNumberSource.UserPrivate)
                    {
                        a_cfgUser.CfgUserVoiceMailCallNumber = a_cfgUser.TelephoneNumber;
                    }
                    else
                    {
                        a_cfgUser.CfgUserVoiceMailCallNumber = voiceMailSerializer.VoiceMailCallingNumber;
                    }
                    a_cfgUser.CfgUserVoiceMailCallGroupId = (int)voiceMailSerializer.VoiceMailCallingNumberSource;
                    //
                    a_cfgUser.CfgUserMailBoxUserGroupId = (int)voiceMailSerializer.MailBoxAccessMode;
                    // In System mailbox mode, the mailbox user name shown is the Windows account
                    // name decoded by InitParamObject, which CreateParamObject_User therefore
                    // calls first.
                    if (voiceMailSerializer.MailBoxAccessMode == UMSMailBoxAccountTypeEnum.System)
                    {
                        a_cfgUser.CfgUserMailBoxUserName = a_cfgUser.WindowsAccountName;
                    }
                    else
                    {
                        a_cfgUser.CfgUserMailBoxUserName = voiceMailSerializer.MailBoxAccessUserName;
                    }
                    a_cfgUser.CfgMailBoxAccessType = (CFGUser.emAccessType)voiceMailSerializer.MailBoxAccessType;
                }
            }
            // The flags are set in every case, including for the empty user id. NotAvailable is
            // true only when none of the three features is enabled.
            a_cfgUser.UMSUserConfigFaxAvailable = UMSFaxEnabled;
            a_cfgUser.UMSUserConfigSmsAvailable = UMSSmsEnabled;
            a_cfgUser.UMSUserConfigVoiceMailAvailable = UMSVoicemailEnabled;
            a_cfgUser.UMSUserConfigNotAvailable = !(UMSFaxEnabled | UMSSmsEnabled | UMSVoicemailEnabled);
        }

        /// <summary>
        /// Overwrites LineInfo and RealLineName on every row with values from the telephony
        /// service, looked up by the row's RealLineGuid. Whatever the grid held in those two
        /// columns is discarded.
        /// </summary>
        private static void SetLineData(ref DataSet a_dsVirtualLines)
        {
            foreach (DataRow row in a_dsVirtualLines.Tables[0].Rows)
            {
                string lineInfo = "";
                string realLineName = "";
                //
                ConfigVisTelephonyServices.GetLineInfoData(new ATGuid(row["RealLineGuid"].ToString()), ref lineInfo, ref realLineName);
                row["LineInfo"] = lineInfo;
                row["RealLineName"] = realLineName;
            }
        }


        #endregion

        #region SIP Softphone Data
        /// <summary>
        /// Queries the sip softphone data deserialize.
        /// </summary>
        /// <param name="userGuid">The user GUID.</param>
        /// <returns></returns>
        internal static ATTFmcSipSoftphoneData GetSipSoftphoneDataDeserialize(ATGuid userGuid)
        {
            // Returns empty credentials when there is no virtual-line manager or no user data.
            // Otherwise it decodes the serialized SIP data stored with the user.
            var virtualLineManager = GetVirtualLineManager();

            //
            // read sip softphone credentials
            //
            ATTUserDataObjectSerial serUserData = virtualLineManager == null ? null : virtualLineManager.GetUserData(userGuid);

            if (serUserData == null)
            {
                return new ATTFmcSipSoftphoneData(string.Empty, string.Empty);
            }

            return ATTFmcSipSoftphoneData.Deserialize(serUserData.FmcSipSoftphoneData);
        }

        /// <summary>
        /// Stores SIP softphone credentials for a user. It does nothing when the feature is
        /// disabled, or when the user name is null or empty and the password is the placeholder.
        /// Any exception, including one from a missing manager or user data, is logged and
        /// swallowed, so callers get no sign of failure.
        /// </summary>
        internal static void SetSipSoftphoneCredentials(ATGuid a_userguid, string a_sipusername, string a_sippassword)
        {
            try
            {
                if (!ATConfigFile.SipSoftphoneConfigurationEnabled || (string.IsNullOrEmpty(a_sipusername) && a_sippassword == "***************"))
                {
                    return;
                }

                // The placeholder means unchanged, so the currently stored SIP password is loaded
                // and saved again while the user name may change.
                if (a_sippassword == "***************")
                    a_sippassword = GetSipSoftphoneDataDeserialize(a_userguid).Password;

                var virtualLineManager = GetVirtualLineManager();

                ATTUserDataObjectSerial userdataser = virtualLineManager.GetUserData(a_userguid);

                ATTFmcSipSoftphoneData sipsoftphonedata = new ATTFmcSipSoftphoneData(a_sipusername, a_sippassword);
                // Only FmcSipSoftphoneData is replaced on the serial that was read, and the same
                // serial is then passed to ModifyUserData.
                userdataser.FmcSipSoftphoneData = sipsoftphonedata.Serialize();

                virtualLineManager.ModifyUserData(ref userdataser);
            }
            catch (Exception ex)
            {
                Config.LogConfig.Generic.LOG_ERROR("FactoryUser.SetSipSoftphoneCredentials", ex);
            }
        }

		#endregion
    }
}
