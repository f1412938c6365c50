using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

using CALBEREL.Atlas.DirectoryConnector;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Visualization.Config.Telephony;

namespace CALBEREL.Atlas.Visualization.Config.User
{
    /// <summary>
    /// Parameters of a user (new, properties): the user's data, login, lines and UM settings.
    /// The fields carry the names the parameter infos use for them (e.g. "m_firstName").
    /// </summary>
    [Serializable]
    public class CFGUser : CFGBaseContainer
    {
        #region constants

        /// <summary>
        /// Placeholder the client sends back for an unchanged password
        /// </summary>
        public const string PasswordUnchanged = "***************";

        #endregion

        #region enums

        /// <summary>
        /// How the voicemail accesses the user's mailbox
        /// </summary>
        public enum emAccessType
        {
            /// <summary>
            /// eMAPIIntegrated is only another name for Outlook (2). With two names on one value,
            /// ToString and Enum.GetName may return either, so compare values rather than names.
            /// </summary>
            None = 0,
            Imap = 1,
            Outlook = 2,
            eMAPIIntegrated = Outlook,
        }

        #endregion

        #region member variables

        /// <summary>
        /// Only this field, the telephone number and the two password fields start as empty
        /// strings; the other strings start as null.
        /// </summary>
        private string m_windowsAccountName = string.Empty;
        private string m_firstName;
        private string m_lastName;
        private string m_salutation;
        private string m_title;
        private string m_company;
        private string m_department;
        private string m_position;
        private string m_roomNumber;
        private string m_street;
        private string m_postalCode;
        private string m_city;
        private string m_country;
        private string m_email;
        private string m_telephoneNumber = string.Empty;
        private string m_mobileTelephoneNumber;
        private string m_faxNumber;
        private string m_homeOfficeNumber;
        private string m_homePhoneNumber;
        private string m_userDefined1;
        private string m_userDefined2;
        private string m_userDefined3;
        private string m_userDefined4;
        private bool m_bInterlock;
        private string m_interlockDescr;
        /// <summary>
        /// Holding PasswordUnchanged means the stored password stays; check for it before treating
        /// the field as a new password.
        /// </summary>
        private string m_password = string.Empty;
        private string m_passwordConfirm = string.Empty;
        private bool m_allowWinLogin;
        private bool m_allowXServerLogin;
        private bool m_allowOtherLogin;
        private string m_systemType;
        private string m_systemID;
        private string m_sipUsername;
        private string m_sipPassword;
        /// <summary>
        /// Starts at 0, which the property's comment calls none.
        /// </summary>
        private int m_primaryLineSource;
        private int m_cfgUserMailBoxUserGroupID;
        private string m_cfgUserMailBoxUserName;
        private int m_cfgUserVoiceMailCallGroupID;
        private string m_cfgUserVoiceMailCallNumber;
        private int m_cfgUserDirectAccessGroupID;
        private string m_cfgUserDirectAccessCallNumber;
        private int m_cfgUserFaxGroupID;
        private string m_cfgUserFaxNumber;
        private int m_cfgUserSMSSenderCallNumberGroupID;
        private string m_cfgUserSMSSenderCallNumber;
        private int m_cfgUserSMSReceiverCallNumberGroupID;
        private string m_cfgUserSMSReceiverCallNumber;

        #endregion

        #region constructors

        /// <summary>
        /// Builds a user that isn't locked by failed logins; the unlock time is then
        /// DateTime.MinValue.
        /// </summary>
        public CFGUser(string a_parentGuid, string a_objectGuid, Hashtable a_loginSystemTypeList, Hashtable a_primaryLineSourceList,
            ATUserPasswordComplexity a_requiredPasswordComplexity, int a_voicemailPinMinLength, Dictionary<string, string> a_languages)
            : this(a_parentGuid, a_objectGuid, a_loginSystemTypeList, a_primaryLineSourceList, a_requiredPasswordComplexity, a_voicemailPinMinLength, a_languages, false, DateTime.MinValue)
        {
        }

        public CFGUser(string a_parentGuid, string a_objectGuid, Hashtable a_loginSystemTypeList, Hashtable a_primaryLineSourceList,
            ATUserPasswordComplexity a_requiredPasswordComplexity, int a_voicemailPinMinLength, Dictionary<string, string> a_languages,
            bool a_authUserLocked, DateTime a_authUserUnlockDateTime)
            : base(a_parentGuid, a_objectGuid)
        {
            // Null lists become empty ones, so the choice lists are never null. The property
            // initializers do the same for the error constructor.
            LoginSystemTypeList = a_loginSystemTypeList ?? new Hashtable();
            PrimaryLineSourceList = a_primaryLineSourceList ?? new Hashtable();
            RequiredPasswordComplexity = a_requiredPasswordComplexity;
            VoicemailPinMinLength = a_voicemailPinMinLength;
            Languages = a_languages ?? new Dictionary<string, string>();
            AuthUserLocked = a_authUserLocked;
            AuthUserUnlockDateTime = a_authUserUnlockDateTime;
        }

        /// <summary>
        /// The user could not be read: the object only carries the error message
        /// </summary>
        public CFGUser(string a_errorMessage)
        {
            // Only ErrorMessage is set here. Everything else keeps its initial value, with the
            // lists empty and VoicemailPinMinLength at 0.
            ErrorMessage = a_errorMessage;
        }

        #endregion

        #region public attributes

        /// <summary>
        /// The error message if the user could not be read
        /// </summary>
        public string ErrorMessage { get; private set; }

        public string AccountName { get; set; }

        /// <summary>
        /// The SID of the Windows account
        /// </summary>
        public string WindowsAccountSid { get; set; } = string.Empty;

        /// <summary>
        /// The Windows account (DOMAIN\Account)
        /// </summary>
        public string WindowsAccountName
        {
            get { return m_windowsAccountName; }
            set { m_windowsAccountName = value; }
        }

        public string FirstName
        {
            get { return m_firstName; }
            set { m_firstName = value; }
        }

        public string LastName
        {
            get { return m_lastName; }
            set { m_lastName = value; }
        }

        public string Salutation
        {
            get { return m_salutation; }
            set { m_salutation = value; }
        }

        public string Title
        {
            get { return m_title; }
            set { m_title = value; }
        }

        public string Company
        {
            get { return m_company; }
            set { m_company = value; }
        }

        public string Department
        {
            get { return m_department; }
            set { m_department = value; }
        }

        public string Position
        {
            get { return m_position; }
            set { m_position = value; }
        }

        public string RoomNumber
        {
            get { return m_roomNumber; }
            set { m_roomNumber = value; }
        }

        public string Street
        {
            get { return m_street; }
            set { m_street = value; }
        }

        public string PostalCode
        {
            get { return m_postalCode; }
            set { m_postalCode = value; }
        }

        public string City
        {
            get { return m_city; }
            set { m_city = value; }
        }

        public string Country
        {
            get { return m_country; }
            set { m_country = value; }
        }

        public string Email
        {
            get { return m_email; }
            set { m_email = value; }
        }

        public string TelephoneNumber
        {
            get { return m_telephoneNumber; }
            set { m_telephoneNumber = value; }
        }

        public string MobileTelephoneNumber
        {
            get { return m_mobileTelephoneNumber; }
            set { m_mobileTelephoneNumber = value; }
        }

        public string FaxNumber
        {
            get { return m_faxNumber; }
            set { m_faxNumber = value; }
        }

        public string HomeOfficeNumber
        {
            get { return m_homeOfficeNumber; }
            set { m_homeOfficeNumber = value; }
        }

        public string HomePhoneNumber
        {
            get { return m_homePhoneNumber; }
            set { m_homePhoneNumber = value; }
        }

        public string UserDefined1
        {
            get { return m_userDefined1; }
            set { m_userDefined1 = value; }
        }

        public string UserDefined2
        {
            get { return m_userDefined2; }
            set { m_userDefined2 = value; }
        }

        public string UserDefined3
        {
            get { return m_userDefined3; }
            set { m_userDefined3 = value; }
        }

        public string UserDefined4
        {
            get { return m_userDefined4; }
            set { m_userDefined4 = value; }
        }

        /// <summary>
        /// Locked by the administrator
        /// </summary>
        public bool Interlock
        {
            get { return m_bInterlock; }
            set { m_bInterlock = value; }
        }

        /// <summary>
        /// The reason for the lock
        /// </summary>
        public string InterlockDescr
        {
            get { return m_interlockDescr; }
            set { m_interlockDescr = value; }
        }

        /// <summary>
        /// The password; the placeholder "***************" if it stays unchanged
        /// </summary>
        public string Password
        {
            get { return m_password; }
            set { m_password = value; }
        }

        public string PasswordConfirm
        {
            get { return m_passwordConfirm; }
            set { m_passwordConfirm = value; }
        }

        /// <summary>
        /// Login with the Windows account
        /// </summary>
        public bool AllowWindowsLogin
        {
            get { return m_allowWinLogin; }
            set { m_allowWinLogin = value; }
        }

        /// <summary>
        /// Login with the server's login name and password
        /// </summary>
        public bool AllowXServerLogin
        {
            get { return m_allowXServerLogin; }
            set { m_allowXServerLogin = value; }
        }

        /// <summary>
        /// Login through another system (SystemType, SystemID)
        /// </summary>
        public bool AllowOtherLogin
        {
            get { return m_allowOtherLogin; }
            set { m_allowOtherLogin = value; }
        }

        public string SystemType
        {
            get { return m_systemType; }
            set { m_systemType = value; }
        }

        public string SystemID
        {
            get { return m_systemID; }
            set { m_systemID = value; }
        }

        /// <summary>
        /// The SIP softphone's credentials
        /// </summary>
        public string SIPUsername
        {
            get { return m_sipUsername; }
            set { m_sipUsername = value; }
        }

        public string SIPPassword
        {
            get { return m_sipPassword; }
            set { m_sipPassword = value; }
        }

        /// <summary>
        /// Where the main line comes from: 0 none, 1 the user's number, 2 other line, 3 dynamic
        /// </summary>
        public int PrimaryLineSource
        {
            get { return m_primaryLineSource; }
            set { m_primaryLineSource = value; }
        }

        /// <summary>
        /// The mailbox account (UMSMailBoxAccountTypeEnum)
        /// </summary>
        public int CfgUserMailBoxUserGroupId
        {
            get { return m_cfgUserMailBoxUserGroupID; }
            set { m_cfgUserMailBoxUserGroupID = value; }
        }

        public string CfgUserMailBoxUserName
        {
            get { return m_cfgUserMailBoxUserName; }
            set { m_cfgUserMailBoxUserName = value; }
        }

        /// <summary>
        /// The source of the voicemail number (ATUserUmsCallingNumberSource)
        /// </summary>
        public int CfgUserVoiceMailCallGroupId
        {
            get { return m_cfgUserVoiceMailCallGroupID; }
            set { m_cfgUserVoiceMailCallGroupID = value; }
        }

        public string CfgUserVoiceMailCallNumber
        {
            get { return m_cfgUserVoiceMailCallNumber; }
            set { m_cfgUserVoiceMailCallNumber = value; }
        }

        /// <summary>
        /// The source of the remote access number
        /// </summary>
        public int CfgUserDirectAccessGroupId
        {
            get { return m_cfgUserDirectAccessGroupID; }
            set { m_cfgUserDirectAccessGroupID = value; }
        }

        public string CfgUserDirectAccessCallNumber
        {
            get { return m_cfgUserDirectAccessCallNumber; }
            set { m_cfgUserDirectAccessCallNumber = value; }
        }

        /// <summary>
        /// The source of the fax number
        /// </summary>
        public int CfgUserFaxGroupId
        {
            get { return m_cfgUserFaxGroupID; }
            set { m_cfgUserFaxGroupID = value; }
        }

        public string CfgUserFaxNumber
        {
            get { return m_cfgUserFaxNumber; }
            set { m_cfgUserFaxNumber = value; }
        }

        /// <summary>
        /// The source of the SMS sender number
        /// </summary>
        public int CfgUserSmsSenderCallNumberGroupId
        {
            get { return m_cfgUserSMSSenderCallNumberGroupID; }
            set { m_cfgUserSMSSenderCallNumberGroupID = value; }
        }

        public string CfgUserSmsSenderCallNumber
        {
            get { return m_cfgUserSMSSenderCallNumber; }
            set { m_cfgUserSMSSenderCallNumber = value; }
        }

        /// <summary>
        /// The source of the number for SMS notifications
        /// </summary>
        public int CfgUserSmsReceiverCallNumberGroupId
        {
            get { return m_cfgUserSMSReceiverCallNumberGroupID; }
            set { m_cfgUserSMSReceiverCallNumberGroupID = value; }
        }

        public string CfgUserSmsReceiverCallNumber
        {
            get { return m_cfgUserSMSReceiverCallNumber; }
            set { m_cfgUserSMSReceiverCallNumber = value; }
        }

        /// <summary>
        /// The user's language ("" for the language of the user's config group)
        /// </summary>
        public string Language { get; set; } = string.Empty;

        /// <summary>
        /// The full address; XmppAddressLocal reads and writes only the part before the '@'.
        /// </summary>
        public string XmppAddress { get; set; }

        /// <summary>
        /// The part of the XMPP address before the '@' (the domain is the server's)
        /// </summary>
        public string XmppAddressLocal
        {
            // For example, "anna@srv" gives "anna". An address without '@' is returned whole, and
            // null stays null.
            get { return XmppAddress == null ? null : XmppAddress.Split('@')[0]; }
            set
            {
                // Only the local part is replaced and the domain is kept: with "anna@srv", setting
                // "bob" gives "bob@srv". With no '@' or no address, the value becomes the whole
                // address. Setting null leaves "@srv", since C# joins null as an empty string.
                int li_at = XmppAddress == null ? -1 : XmppAddress.IndexOf('@');
                XmppAddress = li_at < 0 ? value : value + XmppAddress.Substring(li_at);
            }
        }

        /// <summary>
        /// A flags value; the two properties below each map one bit of it.
        /// </summary>
        public ATUserRelationshipRole RelationshipRole { get; set; }

        public bool RelationshipRoleAssistant
        {
            get { return (RelationshipRole & ATUserRelationshipRole.Assistant) != 0; }
            // Sets or clears only the Assistant bit; other roles stay as they are.
            set { RelationshipRole = value ? RelationshipRole | ATUserRelationshipRole.Assistant : RelationshipRole & ~ATUserRelationshipRole.Assistant; }
        }

        public bool RelationshipRoleVip
        {
            get { return (RelationshipRole & ATUserRelationshipRole.Vip) != 0; }
            // Only the Vip bit changes: with Assistant and Vip set, assigning false leaves
            // Assistant.
            set { RelationshipRole = value ? RelationshipRole | ATUserRelationshipRole.Vip : RelationshipRole & ~ATUserRelationshipRole.Vip; }
        }

        /// <summary>
        /// The password differs from the saved one (set on save)
        /// </summary>
        public bool PasswordChanged { get; set; }

        /// <summary>
        /// The complexity the config group requires for the password
        /// </summary>
        public ATUserPasswordComplexity RequiredPasswordComplexity { get; private set; }

        /// <summary>
        /// The other systems users can log in with (system type, display name)
        /// </summary>
        public Hashtable LoginSystemTypeList { get; private set; } = new Hashtable();

        /// <summary>
        /// The choices for PrimaryLineSource (value, display name)
        /// </summary>
        public Hashtable PrimaryLineSourceList { get; private set; } = new Hashtable();

        /// <summary>
        /// The languages to choose from (code, display name)
        /// </summary>
        public Dictionary<string, string> Languages { get; private set; } = new Dictionary<string, string>();

        /// <summary>
        /// Locked after too many failed logins, until AuthUserUnlockDateTime
        /// </summary>
        public bool AuthUserLocked { get; private set; }

        /// <summary>
        /// DateTime.MinValue when the object is built without lock state.
        /// </summary>
        public DateTime AuthUserUnlockDateTime { get; private set; }

        /// <summary>
        /// The connector that maintains the user; null if none
        /// </summary>
        public DCObjectInfo DCObjectInfo { get; set; }

        public string DesktopClientDisplayVersion { get; set; }

        public string MobileClientDisplayVersion { get; set; }

        /// <summary>
        /// The photo as a data URL
        /// </summary>
        public string Photo { get; set; }

        /// <summary>
        /// The client has changed the photo
        /// </summary>
        public bool UpdatePhoto { get; set; }

        #endregion

        #region Leitungen

        /// <summary>
        /// The user's lines, as the telephony module delivers them
        /// </summary>
        public CFGVirtualLineCollectionParam VirtualLines { get; set; } = new CFGVirtualLineCollectionParam(new ListDictionary(), false);

        /// <summary>
        /// PrimaryLineSource when read
        /// </summary>
        public int OldPrimaryLineSource { get; set; }

        /// <summary>
        /// The telephony module is not there: the lines stay untouched
        /// </summary>
        public bool TelephonyNotAvailable { get; set; }

        #endregion

        #region UM

        /// <summary>
        /// The new voicemail PIN; empty if it stays
        /// </summary>
        public string VoicemailPin { get; set; } = string.Empty;

        public bool VoicemailPinChanged
        {
            // Empty and the placeholder both mean the PIN stays. Any other text, even spaces,
            // counts as a change.
            get { return !string.IsNullOrEmpty(VoicemailPin) && VoicemailPin != PasswordUnchanged; }
        }

        /// <summary>
        /// Set only by the constructor; it is 0 in an error object.
        /// </summary>
        public int VoicemailPinMinLength { get; private set; }

        public emAccessType CfgMailBoxAccessType { get; set; }

        public bool UMSUserConfigFaxAvailable { get; set; }

        public bool UMSUserConfigSmsAvailable { get; set; }

        public bool UMSUserConfigVoiceMailAvailable { get; set; }

        public bool UMSUserConfigNotAvailable { get; set; }

        #endregion

        #region public methods

        /// <summary>
        /// Watches all fields, plus the VIP role ("ChangeListener.User.Vip") and the lines
        /// ("ChangeListener.User.VirtualLines") on their own
        /// </summary>
        public new void AddChangeListener()
        {
            // 'new' hides the base method instead of overriding it. A call through a
            // CFGBaseContainer reference runs only the base version, and the two extra listeners
            // are not added.
            base.AddChangeListener();
            AddChangeListener("ChangeListener.User.Vip", "RelationshipRoleVip");
            AddChangeListener("ChangeListener.User.VirtualLines", "VirtualLines");
        }

        #endregion
    }
}
