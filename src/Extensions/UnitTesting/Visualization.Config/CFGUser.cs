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
    /// Parameter eines Benutzers (Neu, Eigenschaften): seine Daten, Anmeldung, Leitungen und UM-Einstellungen.
    /// Die Felder tragen die Namen, unter denen die Parameter-Infos sie führen (z. B. "m_firstName").
    /// </summary>
    [Serializable]
    public class CFGUser : CFGBaseContainer
    {
        #region constants

        /// <summary>
        /// Platzhalter, den der Client für ein unverändertes Kennwort zurückgibt
        /// </summary>
        public const string PasswordUnchanged = "***************";

        #endregion

        #region enums

        /// <summary>
        /// Wie die Voicemail auf das Postfach des Benutzers zugreift
        /// </summary>
        public enum emAccessType
        {
            None = 0,
            Imap = 1,
            Outlook = 2,
            eMAPIIntegrated = Outlook,
        }

        #endregion

        #region member variables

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
        private string m_password = string.Empty;
        private string m_passwordConfirm = string.Empty;
        private bool m_allowWinLogin;
        private bool m_allowXServerLogin;
        private bool m_allowOtherLogin;
        private string m_systemType;
        private string m_systemID;
        private string m_sipUsername;
        private string m_sipPassword;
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
            LoginSystemTypeList = a_loginSystemTypeList ?? new Hashtable();
            PrimaryLineSourceList = a_primaryLineSourceList ?? new Hashtable();
            RequiredPasswordComplexity = a_requiredPasswordComplexity;
            VoicemailPinMinLength = a_voicemailPinMinLength;
            Languages = a_languages ?? new Dictionary<string, string>();
            AuthUserLocked = a_authUserLocked;
            AuthUserUnlockDateTime = a_authUserUnlockDateTime;
        }

        /// <summary>
        /// Der Benutzer konnte nicht gelesen werden: das Objekt trägt nur die Fehlermeldung
        /// </summary>
        public CFGUser(string a_errorMessage)
        {
            ErrorMessage = a_errorMessage;
        }

        #endregion

        #region public attributes

        /// <summary>
        /// Die Fehlermeldung, wenn der Benutzer nicht gelesen werden konnte
        /// </summary>
        public string ErrorMessage { get; private set; }

        public string AccountName { get; set; }

        /// <summary>
        /// Die SID des Windows-Kontos
        /// </summary>
        public string WindowsAccountSid { get; set; } = string.Empty;

        /// <summary>
        /// Das Windows-Konto (DOMÄNE\Konto)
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
        /// Vom Administrator gesperrt
        /// </summary>
        public bool Interlock
        {
            get { return m_bInterlock; }
            set { m_bInterlock = value; }
        }

        /// <summary>
        /// Der Grund der Sperre
        /// </summary>
        public string InterlockDescr
        {
            get { return m_interlockDescr; }
            set { m_interlockDescr = value; }
        }

        /// <summary>
        /// Das Kennwort; der Platzhalter "***************", wenn es unverändert bleibt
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
        /// Anmeldung mit dem Windows-Konto
        /// </summary>
        public bool AllowWindowsLogin
        {
            get { return m_allowWinLogin; }
            set { m_allowWinLogin = value; }
        }

        /// <summary>
        /// Anmeldung mit Anmeldename und Kennwort des Servers
        /// </summary>
        public bool AllowXServerLogin
        {
            get { return m_allowXServerLogin; }
            set { m_allowXServerLogin = value; }
        }

        /// <summary>
        /// Anmeldung über ein anderes System (SystemType, SystemID)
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
        /// Die Zugangsdaten des SIP-Softphones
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
        /// Woher die Hauptleitung kommt: 0 keine, 1 Rufnummer des Benutzers, 2 andere Leitung, 3 dynamisch
        /// </summary>
        public int PrimaryLineSource
        {
            get { return m_primaryLineSource; }
            set { m_primaryLineSource = value; }
        }

        /// <summary>
        /// Das Konto des Postfachs (UMSMailBoxAccountTypeEnum)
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
        /// Die Herkunft der Voicemail-Rufnummer (ATUserUmsCallingNumberSource)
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
        /// Die Herkunft der Rufnummer des Fernzugriffs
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
        /// Die Herkunft der Faxnummer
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
        /// Die Herkunft der SMS-Absendernummer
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
        /// Die Herkunft der Nummer für SMS-Benachrichtigungen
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
        /// Die Sprache des Benutzers ("" für die Sprache seiner Konfigurationsgruppe)
        /// </summary>
        public string Language { get; set; } = string.Empty;

        public string XmppAddress { get; set; }

        /// <summary>
        /// Der Teil der XMPP-Adresse vor dem '@' (die Domäne ist die des Servers)
        /// </summary>
        public string XmppAddressLocal
        {
            get { return XmppAddress == null ? null : XmppAddress.Split('@')[0]; }
            set
            {
                int li_at = XmppAddress == null ? -1 : XmppAddress.IndexOf('@');
                XmppAddress = li_at < 0 ? value : value + XmppAddress.Substring(li_at);
            }
        }

        public ATUserRelationshipRole RelationshipRole { get; set; }

        public bool RelationshipRoleAssistant
        {
            get { return (RelationshipRole & ATUserRelationshipRole.Assistant) != 0; }
            set { RelationshipRole = value ? RelationshipRole | ATUserRelationshipRole.Assistant : RelationshipRole & ~ATUserRelationshipRole.Assistant; }
        }

        public bool RelationshipRoleVip
        {
            get { return (RelationshipRole & ATUserRelationshipRole.Vip) != 0; }
            set { RelationshipRole = value ? RelationshipRole | ATUserRelationshipRole.Vip : RelationshipRole & ~ATUserRelationshipRole.Vip; }
        }

        /// <summary>
        /// Das Kennwort weicht vom gespeicherten ab (beim Speichern bestimmt)
        /// </summary>
        public bool PasswordChanged { get; set; }

        /// <summary>
        /// Die Komplexität, die die Konfigurationsgruppe für das Kennwort verlangt
        /// </summary>
        public ATUserPasswordComplexity RequiredPasswordComplexity { get; private set; }

        /// <summary>
        /// Die anderen Systeme, mit denen sich Benutzer anmelden können (Systemtyp, Anzeigename)
        /// </summary>
        public Hashtable LoginSystemTypeList { get; private set; } = new Hashtable();

        /// <summary>
        /// Die Auswahl für PrimaryLineSource (Wert, Anzeigename)
        /// </summary>
        public Hashtable PrimaryLineSourceList { get; private set; } = new Hashtable();

        /// <summary>
        /// Die Sprachen zur Auswahl (Code, Anzeigename)
        /// </summary>
        public Dictionary<string, string> Languages { get; private set; } = new Dictionary<string, string>();

        /// <summary>
        /// Nach zu vielen falschen Anmeldungen gesperrt, bis AuthUserUnlockDateTime
        /// </summary>
        public bool AuthUserLocked { get; private set; }

        public DateTime AuthUserUnlockDateTime { get; private set; }

        /// <summary>
        /// Der Connector, der den Benutzer pflegt; null, wenn keiner
        /// </summary>
        public DCObjectInfo DCObjectInfo { get; set; }

        public string DesktopClientDisplayVersion { get; set; }

        public string MobileClientDisplayVersion { get; set; }

        /// <summary>
        /// Das Foto als Data-URL
        /// </summary>
        public string Photo { get; set; }

        /// <summary>
        /// Der Client hat das Foto geändert
        /// </summary>
        public bool UpdatePhoto { get; set; }

        #endregion

        #region Leitungen

        /// <summary>
        /// Die Leitungen des Benutzers, wie sie das Telefonie-Modul liefert
        /// </summary>
        public CFGVirtualLineCollectionParam VirtualLines { get; set; } = new CFGVirtualLineCollectionParam(new ListDictionary(), false);

        /// <summary>
        /// PrimaryLineSource beim Lesen
        /// </summary>
        public int OldPrimaryLineSource { get; set; }

        /// <summary>
        /// Das Telefonie-Modul ist nicht da: die Leitungen bleiben unberührt
        /// </summary>
        public bool TelephonyNotAvailable { get; set; }

        #endregion

        #region UM

        /// <summary>
        /// Die neue Voicemail-PIN; leer, wenn sie bleibt
        /// </summary>
        public string VoicemailPin { get; set; } = string.Empty;

        public bool VoicemailPinChanged
        {
            get { return !string.IsNullOrEmpty(VoicemailPin) && VoicemailPin != PasswordUnchanged; }
        }

        public int VoicemailPinMinLength { get; private set; }

        public emAccessType CfgMailBoxAccessType { get; set; }

        public bool UMSUserConfigFaxAvailable { get; set; }

        public bool UMSUserConfigSmsAvailable { get; set; }

        public bool UMSUserConfigVoiceMailAvailable { get; set; }

        public bool UMSUserConfigNotAvailable { get; set; }

        #endregion

        #region public methods

        /// <summary>
        /// Beobachtet alle Felder, dazu einzeln die VIP-Rolle ("ChangeListener.User.Vip") und die Leitungen
        /// ("ChangeListener.User.VirtualLines")
        /// </summary>
        public new void AddChangeListener()
        {
            base.AddChangeListener();
            AddChangeListener("ChangeListener.User.Vip", "RelationshipRoleVip");
            AddChangeListener("ChangeListener.User.VirtualLines", "VirtualLines");
        }

        #endregion
    }
}
