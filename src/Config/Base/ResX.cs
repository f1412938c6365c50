/*
 * Holds the English texts of the configuration module as static get-only string properties, plus
 * static methods that fill one to four values into a text with string.Format. Each property getter
 * returns its literal on every access, and each method builds a new string per call.
 * Exceptions.GetText finds the parameterless texts at run time by name. It ignores letter case and
 * accepts only string-typed properties, so renaming a property turns its text into the raw
 * resource name in those error messages. The formatting methods are never found that way.
 */
namespace CALBEREL.Atlas.Config.Base
{
    /// <summary>
    /// Die Texte des Konfigurationsmoduls
    /// </summary>
    public static class ResX
    {
        #region Administrator

        /// <summary>
        /// The administrator labels below are plain getters returning their literal and take no
        /// input. Ids_ActionAdministratorAccountname writes Accountname as one word, and
        /// Exceptions.GetText needs that exact spelling, ignoring only letter case. So
        /// "ids_actionadministratoraccountname" resolves to Account name, while
        /// "ids_actionadministratoraccount_name" matches no property and is returned unchanged.
        /// </summary>
        public static string Ids_ActionAdministratorAccountname => "Account name";
        public static string Ids_ActionAdministratorDelete => "Delete administrator";
        /// <summary>
        /// The single and multiple delete confirmations are separate properties, and neither takes
        /// a count. Whichever code shows them has to choose one by the number of selected
        /// administrators. Changing the wording of one leaves the other as it is.
        /// </summary>
        public static string Ids_ActionAdministratorDeleteConfirm => "Do you really want to delete the administrator?";
        public static string Ids_ActionAdministratorDeleteConfirmMultiple => "Do you really want to delete the selected administrators?";
        public static string Ids_ActionAdministratorDescription => "Description";
        public static string Ids_ActionAdministratorEMail => "E-mail";
        public static string Ids_ActionAdministratorFirstname => "First name";
        public static string Ids_ActionAdministratorLastname => "Last name";
        public static string Ids_ActionAdministratorListBranches => "Branches";
        public static string Ids_ActionAdministratorLockDescription => "Reason for lock";
        /// <summary>
        /// This message pairs with Ids_ActionAdministratorLockDescription. The text only asks for a
        /// reason; nothing in this class checks whether one was given or what counts as empty.
        /// </summary>
        public static string Ids_ActionAdministratorLockDescriptionMissing => "Please enter a reason for locking the administrator.";
        public static string Ids_ActionAdministratorLocked => "Locked";
        public static string Ids_ActionAdministratorLogDetails => "Details";
        public static string Ids_ActionAdministratorNew => "New administrator";
        public static string Ids_ActionAdministratorPassword => "Password";
        public static string Ids_ActionAdministratorProperties => "Properties";
        /// <summary>
        /// The role labels name roles like those in ATAdminRoleEnum. Administrator.HasRole masks
        /// AdminRole with a role and compares the result to that role, so one administrator's
        /// AdminRole can carry several roles at once. Each of those roles is then reported true by
        /// its own HasRole property.
        /// </summary>
        public static string Ids_ActionAdministratorRoleConfigConnector => "Configure connectors";
        public static string Ids_ActionAdministratorRoleConfigVoicemail => "Configure voicemail";
        public static string Ids_ActionAdministratorRoleConfigWorkgroups => "Configure workgroups";
        public static string Ids_ActionAdministratorRoleDashboardDesigner => "Dashboard designer";
        /// <summary>
        /// Administrator.HasRoleDataProtectionOfficer checks EnAdminRoleDataProtectionOfficer on
        /// the current administrator, who is found by matching the client's user GUID. When no
        /// administrator matches, or the manager is absent, it returns false whatever this label
        /// says.
        /// </summary>
        public static string Ids_ActionAdministratorRoleDataProtectionOfficer => "Data protection officer";
        public static string Ids_ActionAdministratorRoleSuperadmin => "Super administrator";
        public static string Ids_ActionAdministratorRoleTeamDeskEditor => "TeamDesk editor";

        #endregion

        #region Branch

        public static string Ids_ActionBranchDeleteConfirmMultiple => "Do you really want to delete the selected branches and all their users?";
        public static string Ids_ActionBranchDeleteMultiple => "Delete branches";
        public static string Ids_ActionBranchDuplicate => "Copy";
        /// <summary>
        /// The singular caption writes its count as text and takes none:
        /// Ids_BranchConfigGroup_User("Sales") gives Sales (1 user).
        /// Ids_BranchConfigGroup_Users("Sales", 12) gives Sales (12 users). string.Format writes a
        /// null name as an empty string, so Ids_BranchConfigGroup_Users(null, 3) gives " (3 users)"
        /// with a leading space.
        /// </summary>
        public static string Ids_BranchConfigGroup_User(object a_name) => string.Format("{0} (1 user)", a_name);
        public static string Ids_BranchConfigGroup_Users(object a_name, object a_userCount) => string.Format("{0} ({1} users)", a_name, a_userCount);
        /// <summary>
        /// Begin and Finish wrap the name in escaped double quotes: Ids_BranchDelete_Begin("North")
        /// gives Deletion of branch "North" started. Any object is formatted through its ToString,
        /// and null leaves the quotes empty.
        /// </summary>
        public static string Ids_BranchDelete_Begin(object a_branchName) => string.Format("Deletion of branch \"{0}\" started", a_branchName);
        public static string Ids_BranchDelete_Finish(object a_branchName) => string.Format("Deletion of branch \"{0}\" finished", a_branchName);
        public static string Ids_ConfirmDeleteBranch => "Do you really want to delete the branch and all its users?";
        /// <summary>
        /// The multiple variant formats a single object, so several names must already be joined
        /// into one value. Passing the text "North", "South" gives The branches "North", "South"
        /// are already being deleted. Passing a List&lt;string&gt; itself prints
        /// System.Collections.Generic.List`1[System.String], because string.Format only calls
        /// ToString.
        /// </summary>
        public static string Ids_ErrBranchDelete_AlreadyRunning(object a_branchName) => string.Format("The branch \"{0}\" is already being deleted.", a_branchName);
        /// <summary>
        /// The text ends with a colon and a space, so an exception message can follow directly.
        /// Appending Access denied. gives The branch could not be deleted: Access denied. Nothing
        /// here adds the message.
        /// </summary>
        public static string Ids_ErrBranchDeleteException => "The branch could not be deleted: ";
        public static string Ids_ErrBranchDeleteMultiple_AlreadyRunning(object a_branchNames) => string.Format("The branches {0} are already being deleted.", a_branchNames);
        public static string Ids_MenuActionBranchDelete => "Delete branch";
        public static string Ids_MenuActionBranchDuplicate => "Duplicate branch";
        /// <summary>
        /// Ids_MenuActionBranchFMCConfiguration, Ids_ActionConfigGroupFMCConfiguration and
        /// Ids_MenuActionUserFMCConfigurationResources share the pattern {0} configuration. A
        /// feature such as "Voicemail" therefore gives Voicemail configuration for branches, config
        /// groups and users alike. Each is its own literal, so editing one does not change the
        /// others.
        /// </summary>
        public static string Ids_MenuActionBranchFMCConfiguration(object a_feature) => string.Format("{0} configuration", a_feature);
        public static string Ids_MenuActionBranchLicenseContingents => "License contingents";
        public static string Ids_MenuActionBranchNew => "New branch";
        public static string Ids_MenuActionBranchProperties => "Branch properties";
        /// <summary>
        /// Ids_MenuActionBranchUserReset, Ids_ActionConfigGroupUserReset and
        /// Ids_MenuActionUserResetMultiple all read Reset users. They are separate properties that
        /// happen to have equal text.
        /// </summary>
        public static string Ids_MenuActionBranchUserReset => "Reset users";

        #endregion

        #region Call center

        public static string Ids_ActionCallCenterMusicDeleteMultiple_Container => "Music on hold";
        /// <summary>
        /// The singular and plural missing-license messages each take one preformatted product
        /// list. Ids_CallCenter_Groups_MissingLicenses_Product builds one entry: (2, "Agent") gives
        /// 2 x Agent. If entries 2 x Agent and 1 x Supervisor are joined with a comma and a space,
        /// Ids_CallCenter_Groups_MissingLicenses gives Licenses are missing for the call center
        /// groups: 2 x Agent, 1 x Supervisor.
        /// </summary>
        public static string Ids_CallCenter_Groups_MissingLicense(object a_products) => string.Format("A license is missing for the call center groups: {0}", a_products);
        public static string Ids_CallCenter_Groups_MissingLicenses(object a_products) => string.Format("Licenses are missing for the call center groups: {0}", a_products);
        public static string Ids_CallCenter_Groups_MissingLicenses_Product(object a_count, object a_productName) => string.Format("{0} x {1}", a_count, a_productName);
        public static string Ids_CallCenterDisplayName => "Call center";

        #endregion

        #region Config group

        public static string Ids_ActionConfigGroupDelete => "Delete config group";
        public static string Ids_ActionConfigGroupDeleteConfirm => "Do you really want to delete the config group?";
        public static string Ids_ActionConfigGroupDeleteConfirmMultiple => "Do you really want to delete the selected config groups?";
        public static string Ids_ActionConfigGroupDeleteMultiple => "Delete config groups";
        public static string Ids_ActionConfigGroupFMCConfiguration(object a_feature) => string.Format("{0} configuration", a_feature);
        public static string Ids_ActionConfigGroupNew => "New config group";
        public static string Ids_ActionConfigGroupProperties => "Config group properties";
        public static string Ids_ActionConfigGroupUserReset => "Reset users";
        /// <summary>
        /// The config group deletion texts mirror the branch ones:
        /// Ids_ConfigGroupDelete_Begin("Support") gives Deletion of config group "Support" started.
        /// The Multiple variant again expects the names already joined into one value.
        /// </summary>
        public static string Ids_ConfigGroupDelete_Begin(object a_configGroupName) => string.Format("Deletion of config group \"{0}\" started", a_configGroupName);
        public static string Ids_ConfigGroupDelete_Finish(object a_configGroupName) => string.Format("Deletion of config group \"{0}\" finished", a_configGroupName);
        public static string Ids_ErrConfigGroupDelete_AlreadyRunning(object a_configGroupName) => string.Format("The config group \"{0}\" is already being deleted.", a_configGroupName);
        public static string Ids_ErrConfigGroupDeleteMultiple_AlreadyRunning(object a_configGroupNames) => string.Format("The config groups {0} are already being deleted.", a_configGroupNames);

        #endregion

        #region Connector

        public static string Ids_ActionConnectorConfiguration => "Connector configuration";
        public static string Ids_ActionConnectorDelete => "Delete connector";
        public static string Ids_ActionConnectorDeleteConfirm => "Do you really want to delete the connector?";
        public static string Ids_ActionConnectorNewGroup => "New connector";
        public static string Ids_ActionConnectorProperty => "Connector properties";
        public static string Ids_ActionConnectorStart => "Start connector";
        public static string Ids_ActionConnectorStartConfirm => "Do you really want to start the connector now?";
        /// <summary>
        /// The activation labels describe a schedule: days of the week, a start and an end time,
        /// and an interval. The interval's unit, minutes, is stated only in this label text.
        /// </summary>
        public static string Ids_Connector_ActivationAtDaysOfWeek => "Days of the week";
        public static string Ids_Connector_ActivationEndTime => "End time";
        public static string Ids_Connector_ActivationInterval => "Interval (minutes)";
        public static string Ids_Connector_ActivationStartTime => "Start time";
        public static string Ids_Connector_Active => "Active";
        /// <summary>
        /// Builds a connector caption from a type label: Ids_Connector_Name(Ids_ConnectorType_TXT)
        /// gives Text file connector. With null the result is " connector", since string.Format
        /// writes null as an empty string.
        /// </summary>
        public static string Ids_Connector_Name(object a_connectorType) => string.Format("{0} connector", a_connectorType);
        public static string Ids_ConnectorType_AD => "Active Directory";
        public static string Ids_ConnectorType_TXT => "Text file";
        public static string Ids_NoConnectorTypesAvailable => "No connector types are available.";
        /// <summary>
        /// The end and start time errors are message texts only. What counts as a valid time is
        /// decided wherever the times are parsed, not here.
        /// </summary>
        public static string Ids_WrongDtConnectorEndTime => "The end time is not a valid time.";
        public static string Ids_WrongDtConnectorStartTime => "The start time is not a valid time.";

        #endregion

        #region Extended search

        public static string Ids_ExtendedSearch_DynamicLine => "Dynamic line";
        public static string Ids_ExtendedSearch_Exc_CouldNotGetUMSManagerObj => "The UMS manager object could not be got.";
        /// <summary>
        /// The certificate state filter labels cover All plus six states.
        /// Ids_ExtendedSearch_VoicemailPinSecurity_All repeats the text All for a second filter as
        /// its own property.
        /// </summary>
        public static string Ids_ExtendedSearch_MXPCertState_All => "All";
        public static string Ids_ExtendedSearch_MXPCertState_Available => "Available";
        public static string Ids_ExtendedSearch_MXPCertState_Expired => "Expired";
        public static string Ids_ExtendedSearch_MXPCertState_Installed => "Installed";
        public static string Ids_ExtendedSearch_MXPCertState_Invalid => "Invalid";
        public static string Ids_ExtendedSearch_MXPCertState_Requested => "Requested";
        public static string Ids_ExtendedSearch_MXPCertState_Unknown => "Unknown";
        public static string Ids_ExtendedSearch_VoicemailPinSecurity_All => "All";
        /// <summary>
        /// The column headers from Ids_ExtendedSearchColConfigGroup to
        /// Ids_ExtendedSearchColTeamDeskGroups are fixed English texts.
        /// Ids_ExtendedSearchColMXPExpireDate is a heading only; any date shown under it is
        /// formatted elsewhere.
        /// </summary>
        public static string Ids_ExtendedSearchColConfigGroup => "Config group";
        public static string Ids_ExtendedSearchColEMail => "E-mail";
        public static string Ids_ExtendedSearchColFax => "Fax";
        public static string Ids_ExtendedSearchColLines => "Lines";
        public static string Ids_ExtendedSearchColMobileLine => "Mobile line";
        public static string Ids_ExtendedSearchColMXPExpireDate => "Certificate expires";
        public static string Ids_ExtendedSearchColMXPState => "Certificate state";
        public static string Ids_ExtendedSearchColName => "Name";
        public static string Ids_ExtendedSearchColTAN => "TAN";
        public static string Ids_ExtendedSearchColTeamDeskGroups => "TeamDesk groups";

        #endregion

        #region Federation

        /// <summary>
        /// Ids_Hostname, Ids_LocalFQDN and Ids_Port are generic field names, so Exceptions.GetText
        /// can resolve them for any form. For example, "ids_port" returns Port.
        /// </summary>
        public static string Ids_ConnectFederationActivation => "Connect federation";
        public static string Ids_FederationContainer_DisplayName => "Federation";
        public static string Ids_Hostname => "Host name";
        public static string Ids_LocalFQDN => "Local FQDN";
        public static string Ids_OpenFederationActivation => "Open federation";
        public static string Ids_Port => "Port";
        public static string Ids_StaticRouteActivation => "Static routes";

        #endregion

        #region Filter

        /// <summary>
        /// The filter captions put a path and a user count on one line:
        /// Ids_FilterAllUsersFromBranch("Head office", 25) gives All users of branch Head office
        /// (25). The path is written as passed, and a null count leaves empty parentheses: All
        /// users of branch Head office ().
        /// </summary>
        public static string Ids_FilterAllUsersFromBranch(object a_path, object a_userCount) => string.Format("All users of branch {0} ({1})", a_path, a_userCount);
        public static string Ids_FilterAllUsersFromConfigGroup(object a_path, object a_userCount) => string.Format("All users of config group {0} ({1})", a_path, a_userCount);
        /// <summary>
        /// The angle brackets belong to the text itself; no formatting is applied.
        /// </summary>
        public static string Ids_FilterNoForLicenseProducts => "<No product>";
        public static string Ids_FilterNoForPBX => "<No PBX>";

        #endregion

        #region Functions

        /// <summary>
        /// The workstation function labels name one feature area each, fourteen in all from
        /// Announcements to Voicemail. Ids_WorkstationFunctionFederation repeats the text of
        /// Ids_FederationContainer_DisplayName and Ids_Tree_Federation as a separate property.
        /// </summary>
        public static string Ids_WorkstationFunctionAnnouncement => "Announcements";
        public static string Ids_WorkstationFunctionClient => "Client";
        public static string Ids_WorkstationFunctionCollaboration => "Collaboration";
        public static string Ids_WorkstationFunctionContactList => "Contact list";
        public static string Ids_WorkstationFunctionFax => "Fax";
        public static string Ids_WorkstationFunctionFederation => "Federation";
        public static string Ids_WorkstationFunctionInstantMessaging => "Instant messaging";
        public static string Ids_WorkstationFunctionLanguage => "Language";
        public static string Ids_WorkstationFunctionMobileControl => "Mobile control";
        public static string Ids_WorkstationFunctionPasswordComplexity => "Password complexity";
        public static string Ids_WorkstationFunctionPresence => "Presence";
        public static string Ids_WorkstationFunctionSms => "SMS";
        public static string Ids_WorkstationFunctionTelephony => "Telephony";
        public static string Ids_WorkstationFunctionVoicemail => "Voicemail";

        #endregion

        #region General

        /// <summary>
        /// Ids_ConfigurationDisplayName, Ids_ModuleName and Ids_Log_Container all read
        /// Configuration. They are separate literals, so rewording one leaves the others showing
        /// the old word.
        /// </summary>
        public static string Ids_ConfigurationDisplayName => "Configuration";
        public static string Ids_DeleteContainerResources => "Delete";
        public static string Ids_Description => "Description";
        public static string Ids_DescriptionGeneralActions => "Actions that do not belong to a single object";
        public static string Ids_DescriptionNameRootContainer => "Computer";
        public static string Ids_DisplayNameCTIContainer => "CTI";
        public static string Ids_DisplayNameGeneralActions => "General actions";
        public static string Ids_ErrActionWrongObjectType => "The action cannot be run on this object type.";
        /// <summary>
        /// Reports how many selected objects failed: Ids_ErrorDeleteContainerResources(3) gives 3
        /// of the selected objects could not be deleted. The method does not check the count, so 0
        /// gives 0 of the selected objects could not be deleted.
        /// </summary>
        public static string Ids_ErrorDeleteContainerResources(object a_errorCount) => string.Format("{0} of the selected objects could not be deleted.", a_errorCount);
        public static string Ids_MenuActionProperties => "Properties";
        public static string Ids_ModuleName => "Configuration";
        public static string Ids_Name => "Name";
        public static string Ids_OrgRootContainerDisplayText => "Organization";
        /// <summary>
        /// Exceptions.ThrowWrongConfirmation fills this text with two resource texts it looks up by
        /// name. ThrowWrongConfirmation("ids_password", "ids_passwordconfirm") resolves
        /// Ids_Password and Ids_PasswordConfirm and throws an ArgumentException reading Password
        /// and Confirm password do not match. A name with no matching string property is used as it
        /// stands. A null or empty name becomes an empty string, giving " and Confirm password do
        /// not match."
        /// </summary>
        public static string Ids_ErrWrongConfirmation(object a_field, object a_confirmField) => string.Format("{0} and {1} do not match.", a_field, a_confirmField);
        /// <summary>
        /// Exceptions.ThrowWrongParameter uses this text the same way:
        /// ThrowWrongParameter("ids_email", "ids_mobilenumber") gives Please enter E-mail or Mobile
        /// number. Only string properties are looked up, so a formatting method's name such as
        /// "ids_cantfoundline" is not resolved and appears verbatim in the message.
        /// </summary>
        public static string Ids_ErrWrongParameter(object a_field, object a_otherField) => string.Format("Please enter {0} or {1}.", a_field, a_otherField);

        #endregion

        #region Graph

        /// <summary>
        /// Ids_ActionGraphAppClientSecret is only the caption of the secret field and holds no
        /// value. Ids_ActionGraphAppDescription and Ids_ActionGraphSettingsDomain repeat texts
        /// found elsewhere, Description and Domain, as their own properties.
        /// </summary>
        public static string Ids_ActionGraphAppAppId => "Application ID";
        public static string Ids_ActionGraphAppAuthorizationRedirectUrl => "Authorization redirect URL";
        public static string Ids_ActionGraphAppClientSecret => "Client secret";
        public static string Ids_ActionGraphAppDelete => "Delete Graph application";
        public static string Ids_ActionGraphAppDeleteConfirm => "Do you really want to delete the Graph application?";
        public static string Ids_ActionGraphAppDeleteConfirmMultiple => "Do you really want to delete the selected Graph applications?";
        public static string Ids_ActionGraphAppDescription => "Description";
        public static string Ids_ActionGraphAppDisplayname => "Display name";
        public static string Ids_ActionGraphAppDomain => "Domain";
        public static string Ids_ActionGraphAppNew => "New Graph application";
        public static string Ids_ActionGraphAppProperties => "Graph application properties";
        public static string Ids_ActionGraphAppTenant => "Tenant";
        public static string Ids_ActionGraphSettingsDomain => "Domain";
        public static string Ids_ActionGraphSettingsNotificationsActivated => "Notifications activated";
        public static string Ids_ActionGraphSettingsNotificationsListener => "Notification listener";
        public static string Ids_ActionGraphSettingsNotificationsUrl => "Notification URL";

        #endregion

        #region License

        /// <summary>
        /// Ids_ActionLicenseOlive reads Online licensing. Ids_ConfirmDeleteLicensePackage asks
        /// about removing, matching the wording of Ids_ActionLicenseRemovePackage rather than
        /// Delete.
        /// </summary>
        public static string Ids_ActionLicenseAddPackage => "Add license package";
        public static string Ids_ActionLicenseContingentsSettings_IsEnabled => "Use license contingents";
        public static string Ids_ActionLicenseOlive => "Online licensing";
        public static string Ids_ActionLicenseProductList => "Product list";
        public static string Ids_ActionLicenseRemovePackage => "Remove license package";
        public static string Ids_ConfirmDeleteLicensePackage => "Do you really want to remove the license package?";
        public static string Ids_LabelLicenseFile => "License file";
        /// <summary>
        /// Ids_LicensePackagePrefix is a bare prefix with no placeholder, so any package number or
        /// name is joined to it elsewhere, for example with a space: License package 2.
        /// </summary>
        public static string Ids_LicensePackagePrefix => "License package";
        /// <summary>
        /// Singular and plural texts, each taking one preformatted product list:
        /// Ids_UserLicenseProblem("Voicemail") gives Missing license: Voicemail, and
        /// Ids_UserLicenseProblems("Fax, SMS") gives Missing licenses: Fax, SMS. Choosing between
        /// them by the number of products is not done here.
        /// </summary>
        public static string Ids_UserLicenseProblem(object a_products) => string.Format("Missing license: {0}", a_products);
        public static string Ids_UserLicenseProblems(object a_products) => string.Format("Missing licenses: {0}", a_products);

        #endregion

        #region Log

        public static string Ids_ActionChangeLogData => "Change log settings";
        public static string Ids_ActionChangeLogDataModule => "Change module log settings";
        public static string Ids_ActionChangeLogDataModules => "Change log settings of all modules";
        public static string Ids_ActionRefresh => "Refresh";
        /// <summary>
        /// The range 0 to 10 exists only in this message; nothing in this class checks a log level.
        /// Ids_LogLevelOff to Ids_LogLevelDebugHigh are six separate level labels, and how they map
        /// onto numbers in that range is not set here.
        /// </summary>
        public static string Ids_ErrorLogLevel => "The log level must be between 0 and 10.";
        public static string Ids_ErrorObjectID => "The log object was not found.";
        /// <summary>
        /// The log destination error is split into two halves that surround a value:
        /// Ids_ErrorWrongLogHandler1 + "File" + Ids_ErrorWrongLogHandler2 gives The log destination
        /// "File" is not valid. The first half ends and the second begins with a double quote, so
        /// the value appears quoted.
        /// </summary>
        public static string Ids_ErrorWrongLogHandler1 => "The log destination \"";
        public static string Ids_ErrorWrongLogHandler2 => "\" is not valid.";
        public static string Ids_Log_Container => "Configuration";
        /// <summary>
        /// Ids_Log_ResourceAuthorizationLevel_Inappropriate is the short refusal, and the _Details
        /// method is the longer line. ("operator1", guid) gives User "operator1" (then the GUID's
        /// ToString) is not an administrator. Administrator.IsAdmin is true only for a user GUID
        /// found among the administrators and not locked, so a locked administrator also fails that
        /// check.
        /// </summary>
        public static string Ids_Log_ResourceAuthorizationLevel_Inappropriate => "You are not authorized to change the configuration.";
        public static string Ids_Log_ResourceAuthorizationLevel_Inappropriate_Details(object a_userName, object a_userGuid) => string.Format("User \"{0}\" ({1}) is not an administrator.", a_userName, a_userGuid);
        public static string Ids_LogContainerDescription => "Log settings of the server modules";
        public static string Ids_LogContainerName => "Logging";
        public static string Ids_LogDescription => "Description";
        public static string Ids_LogDestination => "Log destination";
        public static string Ids_LogLevel => "Log level";
        public static string Ids_LogLevelDebug => "Debug";
        public static string Ids_LogLevelDebugHigh => "Debug (detailed)";
        public static string Ids_LogLevelError => "Error";
        public static string Ids_LogLevelInformation => "Information";
        public static string Ids_LogLevelOff => "Off";
        public static string Ids_LogLevelWarning => "Warning";
        public static string Ids_LogParameter => "Log parameter";

        #endregion

        #region Mail server

        public static string Ids_ActionMailServerSettings => "Mail server settings";
        public static string Ids_EMailGateway_TestEMailAddress => "Test e-mail address";
        public static string Ids_ExternalMessageStore => "Message store";
        public static string Ids_UMSMailServerExternalMailServerAddress => "Mail server address";
        public static string Ids_UMSMailServerExternalMailServerPort => "Mail server port";
        public static string Ids_UMSMailServerIMAPPort => "IMAP port";
        public static string Ids_UMSMailServerMeetingSenderDisplayName => "Meeting sender display name";
        public static string Ids_UMSMailServerMeetingSenderEmail => "Meeting sender e-mail";
        /// <summary>
        /// Ids_UMSMailServerSenderId and Ids_UMSMailServerSenderIdEs read Sender ID and Sender
        /// address. Both exist as separate properties and differ only by the Es suffix in their
        /// names.
        /// </summary>
        public static string Ids_UMSMailServerSenderId => "Sender ID";
        public static string Ids_UMSMailServerSenderIdEs => "Sender address";
        /// <summary>
        /// The SMTP labels split authentication (user name, password) from encryption (a switch and
        /// a mode). Ids_UMSMailServerSMTPPassword is a caption only, never a stored value.
        /// </summary>
        public static string Ids_UMSMailServerSMTPEncryptionMode => "SMTP encryption mode";
        public static string Ids_UMSMailServerSMTPPassword => "SMTP password";
        public static string Ids_UMSMailServerSMTPPort => "SMTP port";
        public static string Ids_UMSMailServerSMTPUsername => "SMTP user name";
        public static string Ids_UMSMailServerUseExternalMailServer => "Use external mail server";
        public static string Ids_UMSMailServerUseIntegratedMailServer => "Use integrated mail server";
        public static string Ids_UMSMailServerUsesSMTPAuthentication => "SMTP authentication";
        public static string Ids_UMSMailServerUsesSMTPEncryption => "SMTP encryption";
        /// <summary>
        /// The three message store kinds are labeled under Ids_ExternalMessageStore, with
        /// Ids_UMSMessageStoreOther as the catch-all choice.
        /// </summary>
        public static string Ids_UMSMessageStoreExchangeServer => "Exchange server";
        public static string Ids_UMSMessageStoreInternetMailServer => "Internet mail server";
        public static string Ids_UMSMessageStoreOther => "Other";

        #endregion

        #region PBX

        public static string Ids_ActionResolveLineAddress => "Resolve line address";
        /// <summary>
        /// Puts the searched line address in quotes: Ids_CantFoundLine("2001") gives No line with
        /// the address "2001" was found. An int argument is formatted under the current culture
        /// with the default format, which adds no thousands separator.
        /// </summary>
        public static string Ids_CantFoundLine(object a_lineAddress) => string.Format("No line with the address \"{0}\" was found.", a_lineAddress);
        public static string Ids_Config_AnyDeviceSoftphone => "AnyDevice/Softphone";
        public static string Ids_DialParamCountryCodeMissing => "The country code is missing.";
        public static string Ids_DialParamMobileControlName => "Mobile control";
        public static string Ids_PBXDefaultNameFixNet => "Fixed network PBX";
        public static string Ids_PBXHostIP => "Host/IP address";
        /// <summary>
        /// The line creation log is built from parts. Each range gives a line:
        /// Ids_PBXLineCreationLogRange("100", "199", "Default", "Standard") gives 100 - 199
        /// (dialing parameters: Default, line settings: Standard). The joined lines go into
        /// Ids_PBXLineCreationLog after its newline. With no ranges,
        /// Ids_PBXLineCreationLogRangeEmpty supplies (no call number ranges) as the text to use
        /// instead.
        /// </summary>
        public static string Ids_PBXLineCreationLog(object a_ranges) => string.Format("Lines created for the call number ranges:\n{0}", a_ranges);
        public static string Ids_PBXLineCreationLogRange(object a_from, object a_to, object a_dialParameters, object a_lineSettings) => string.Format("{0} - {1} (dialing parameters: {2}, line settings: {3})", a_from, a_to, a_dialParameters, a_lineSettings);
        public static string Ids_PBXLineCreationLogRangeEmpty => "(no call number ranges)";
        /// <summary>
        /// Both PBX log file labels quote the PBX name. The DeleteRecent variant adds a suffix:
        /// Ids_PBXPBXLogsDeleteLogfilesDeleteRecent("Main") gives Log files of PBX "Main"
        /// (including recent ones).
        /// </summary>
        public static string Ids_PBXPBXLogsDeleteLogfiles(object a_pbxName) => string.Format("Log files of PBX \"{0}\"", a_pbxName);
        public static string Ids_PBXPBXLogsDeleteLogfilesDeleteRecent(object a_pbxName) => string.Format("Log files of PBX \"{0}\" (including recent ones)", a_pbxName);
        public static string Ids_PBXSIPURI => "SIP URI";
        public static string Ids_SelDlgLineCallNumber => "Call number";
        public static string Ids_SelDlgLineName => "Name";
        public static string Ids_SelDlgLinePBX => "PBX";

        #endregion

        #region Server settings

        /// <summary>
        /// The proxy labels cover a switch, an address, two authentication modes, and a user name
        /// and password. Ids_ActionServerSettingsProxyErrorBinding and
        /// Ids_ActionServerSettingsProxyErrorUsername are the texts for an invalid address and a
        /// missing user name.
        /// </summary>
        public static string Ids_ActionServerSettings => "Server settings";
        public static string Ids_ActionServerSettingsAllowAutoLogon => "Allow automatic logon";
        public static string Ids_ActionServerSettingsEnablePushNotifications => "Enable push notifications";
        public static string Ids_ActionServerSettingsEnableWebMeeting => "Enable web meeting";
        public static string Ids_ActionServerSettingsProxyAuthentication => "Proxy authentication";
        public static string Ids_ActionServerSettingsProxyAuthenticationModeIntegratedWindowsAuthentication => "Integrated Windows authentication";
        public static string Ids_ActionServerSettingsProxyAuthenticationModeUsernamePassword => "User name and password";
        public static string Ids_ActionServerSettingsProxyAuthenticationPassword => "Proxy password";
        public static string Ids_ActionServerSettingsProxyAuthenticationUsername => "Proxy user name";
        public static string Ids_ActionServerSettingsProxyBinding => "Proxy address";
        public static string Ids_ActionServerSettingsProxyEnabled => "Use proxy";
        public static string Ids_ActionServerSettingsProxyErrorBinding => "Please enter a valid proxy address.";
        public static string Ids_ActionServerSettingsProxyErrorUsername => "Please enter a proxy user name.";
        public static string Ids_ActionServerSettingsProxyForPushNotificationsEnabled => "Use proxy for push notifications";
        /// <summary>
        /// Ids_ActionServerSettingsPublishServer switches publishing, and
        /// Ids_ActionServerSettingsPublishedServerBinding labels the address that
        /// Ids_ActionServerSettingsPublishedServerErrorBinding reports on. What makes an address
        /// valid is decided outside these strings.
        /// </summary>
        public static string Ids_ActionServerSettingsPublishedServerBinding => "Published server address";
        public static string Ids_ActionServerSettingsPublishedServerErrorBinding => "Please enter a valid published server address.";
        public static string Ids_ActionServerSettingsPublishServer => "Publish server";
        /// <summary>
        /// Five URL labels, from documentation to web meeting, are captions only; none holds a
        /// default URL.
        /// </summary>
        public static string Ids_ActionServerSettingsUrlDocumentation => "Documentation URL";
        public static string Ids_ActionServerSettingsUrlMobile => "Mobile URL";
        public static string Ids_ActionServerSettingsUrlUMSettings => "UM settings URL";
        public static string Ids_ActionServerSettingsUrlWebClientApi => "Web client API URL";
        public static string Ids_ActionServerSettingsUrlWebMeeting => "Web meeting URL";
        public static string Ids_ActionServerSettingsXmppDomain => "XMPP domain";

        #endregion

        #region Stats

        /// <summary>
        /// Statistics data deletion uses the same single and multiple confirmation pattern as
        /// administrators and config groups.
        /// </summary>
        public static string Ids_ActionStatsDataDelete => "Delete statistics data";
        public static string Ids_ActionStatsDataDeleteConfirm => "Do you really want to delete the statistics data?";
        public static string Ids_ActionStatsDataDeleteConfirmMultiple => "Do you really want to delete the selected statistics data?";
        /// <summary>
        /// The three data protection levels run from Full through Pseudonymized to Anonymized. The
        /// None suffix in Ids_ActionStatsGeneralSettings_DataProtectionLevel_None labels the level
        /// without protection, shown as Full (names of the persons).
        /// </summary>
        public static string Ids_ActionStatsGeneralSettings_DataProtectionLevel => "Data protection level";
        public static string Ids_ActionStatsGeneralSettings_DataProtectionLevel_Anonymized => "Anonymized";
        public static string Ids_ActionStatsGeneralSettings_DataProtectionLevel_None => "Full (names of the persons)";
        public static string Ids_ActionStatsGeneralSettings_DataProtectionLevel_Pseudonymized => "Pseudonymized";
        public static string Ids_ActionStatsGeneralSettings_DeleteAfterDays => "Delete data after";
        /// <summary>
        /// Each retention label's suffix is a day count and its text a period: Days365 is 1 year,
        /// Days730 is 2 × 365 = 2 years, and Days1825 is 5 × 365 = 5 years. Days30, Days90 and
        /// Days180 keep their day counts, and _Manual labels deletion by hand. The properties are
        /// in name order, so Days1825 comes before Days180.
        /// </summary>
        public static string Ids_ActionStatsGeneralSettings_DeleteAfterDays_Days1825 => "5 years";
        public static string Ids_ActionStatsGeneralSettings_DeleteAfterDays_Days180 => "180 days";
        public static string Ids_ActionStatsGeneralSettings_DeleteAfterDays_Days30 => "30 days";
        public static string Ids_ActionStatsGeneralSettings_DeleteAfterDays_Days365 => "1 year";
        public static string Ids_ActionStatsGeneralSettings_DeleteAfterDays_Days730 => "2 years";
        public static string Ids_ActionStatsGeneralSettings_DeleteAfterDays_Days90 => "90 days";
        public static string Ids_ActionStatsGeneralSettings_DeleteAfterDays_Manual => "Manually";
        public static string Ids_ActionStatsGeneralSettings_DeleteTime => "Deletion time";
        public static string Ids_ActionStatsGeneralSettings_RecordingActivated => "Recording activated";
        public static string Ids_ActionStatsGeneralSettings_WebPortalActivated => "Web portal activated";
        public static string Ids_ActionStatsGeneralSettings_WebPortalUrl => "Web portal URL";
        public static string Ids_ConfirmDeleteStatsGroup => "Do you really want to delete the statistics group?";
        public static string Ids_MenuActionStatsGroupDelete => "Delete statistics group";
        public static string Ids_MenuActionStatsGroupNew => "New statistics group";
        public static string Ids_MenuActionStatsGroupProperties => "Statistics group properties";
        public static string Ids_StatsGroupColumnConfigGroup => "Config group";
        public static string Ids_StatsGroupColumnDepartment => "Department";
        public static string Ids_StatsGroupColumnName => "Name";
        /// <summary>
        /// Employees and team leaders are the two sides of a statistics group. The descriptions say
        /// that team leaders see the employees' statistics, not the other way round.
        /// </summary>
        public static string Ids_StatsGroupEmployees_Description => "Users whose statistics the team leaders see";
        public static string Ids_StatsGroupEmployees_Title => "Employees";
        public static string Ids_StatsGroupTeamLeader_Description => "Users who see the statistics of the employees";
        public static string Ids_StatsGroupTeamLeader_Title => "Team leaders";

        #endregion

        #region Teams group

        /// <summary>
        /// Of the teams group menu texts, the monitoring group and workgroup entries carry tooltips
        /// that state the difference: observers watching members versus members seeing each other.
        /// </summary>
        public static string Ids_ConfirmDeleteTeamsGroup => "Do you really want to delete the group?";
        public static string Ids_MenuActionTeamsGroupDelete => "Delete group";
        public static string Ids_MenuActionTeamsGroupNewGroup => "New group";
        public static string Ids_MenuActionTeamsGroupNewMonitoringGroup => "New monitoring group";
        public static string Ids_MenuActionTeamsGroupNewMonitoringGroupToolTip => "Creates a group whose members are monitored by the observers";
        public static string Ids_MenuActionTeamsGroupNewWorkgroup => "New workgroup";
        public static string Ids_MenuActionTeamsGroupNewWorkgroupToolTip => "Creates a group whose members see each other";
        public static string Ids_MenuActionTeamsGroupProperties => "Group properties";
        public static string Ids_TeamsGroupInViewGroup => "Members";
        /// <summary>
        /// Member labels differ by group kind: observers of a monitoring group are labeled
        /// Observers, those of a workgroup Additional observers.
        /// Ids_TeamsGroupRoleFirstMonitoringGroup and Ids_TeamsGroupRoleFirstWorkgroup share one
        /// text, while Ids_TeamsGroupRoleSecond has no per-kind variant.
        /// </summary>
        public static string Ids_TeamsGroupObserverGroupMonitoringGroup => "Observers";
        public static string Ids_TeamsGroupObserverGroupWorkgroup => "Additional observers";
        public static string Ids_TeamsGroupRoleFirstMonitoringGroup => "Relationship of the observers to the members";
        public static string Ids_TeamsGroupRoleFirstWorkgroup => "Relationship of the observers to the members";
        public static string Ids_TeamsGroupRoleSecond => "Relationship of the members to each other";
        /// <summary>
        /// The view option also has one label per group kind. It names the observers for monitoring
        /// groups and the members for workgroups as those the group is shown to.
        /// </summary>
        public static string Ids_TeamsGroupViewOptionMonitoringGroup => "Show the group to the observers";
        public static string Ids_TeamsGroupViewOptionWorkgroup => "Show the group to the members";

        #endregion

        #region Template

        public static string Ids_ActionTemplateDelete => "Delete template";
        public static string Ids_ActionTemplateDuplicate => "Duplicate template";
        public static string Ids_ActionTemplateProperty => "Template properties";
        public static string Ids_ConfirmDeleteTemplate => "Do you really want to delete the template?";
        public static string Ids_LanguageTemplateDescription => "Description";
        public static string Ids_LanguageTemplateName => "Name";
        /// <summary>
        /// Two label sets describe password complexity, the Level properties and the
        /// TemplateComplexity properties. Among the Level ones, Letter reads Low like LevelLow, and
        /// WithUpperAndLowerCaseLetterAndNumber reads High like LevelHigh, so each of those pairs
        /// shows the same word.
        /// </summary>
        public static string Ids_PasswordComplexityLevelHigh => "High";
        public static string Ids_PasswordComplexityLevelLetter => "Low";
        public static string Ids_PasswordComplexityLevelLow => "Low";
        public static string Ids_PasswordComplexityLevelMiddle => "Medium";
        public static string Ids_PasswordComplexityLevelNone => "None";
        public static string Ids_PasswordComplexityLevelWithUpperAndLowerCaseLetterAndNumber => "High";
        public static string Ids_PasswordComplexityTemplateComplexityHigh => "High";
        public static string Ids_PasswordComplexityTemplateComplexityLow => "Low";
        public static string Ids_PasswordComplexityTemplateComplexityMiddle => "Medium";
        public static string Ids_PasswordComplexityTemplateComplexityNone => "None";
        public static string Ids_PasswordComplexityTemplateDescription => "Description";
        public static string Ids_PasswordComplexityTemplateName => "Name";
        public static string Ids_TemplateCollaborationTurnServer => "TURN server";
        public static string Ids_TemplateCollaborationTurnServerEnabled => "Use TURN server";
        /// <summary>
        /// The default contact relationship is labeled separately for the own branch, other
        /// branches and external contacts, alongside a mode and an allow switch.
        /// </summary>
        public static string Ids_TemplateContactListAllowDefaultRelationship => "Allow default relationship";
        public static string Ids_TemplateContactListAllowExternalGlobalAssistant => "Allow external global assistant";
        public static string Ids_TemplateContactListAllowMyGlobalAssistant => "Allow my global assistant";
        public static string Ids_TemplateContactListDefaultRelationshipForExternal => "Default relationship for external contacts";
        public static string Ids_TemplateContactListDefaultRelationshipForOtherBranches => "Default relationship for other branches";
        public static string Ids_TemplateContactListDefaultRelationshipForOwnBranch => "Default relationship for own branch";
        public static string Ids_TemplateContactListDefaultRelationshipMode => "Default relationship mode";
        public static string Ids_TemplateContactListMonitorNumbersAfterPickup => "Monitor numbers after pickup";
        /// <summary>
        /// Of the instant messaging labels, Ids_TemplateInstantMessagingAttachmentsMaxSize states
        /// its unit, MB, in the text only.
        /// </summary>
        public static string Ids_TemplateInstantMessagingArchiveAllowUserToModify => "Allow user to change archiving";
        public static string Ids_TemplateInstantMessagingArchiveFinishedChats => "Archive finished chats";
        public static string Ids_TemplateInstantMessagingArchiveGroupChatsOnly => "Archive group chats only";
        public static string Ids_TemplateInstantMessagingAttachmentsAllow => "Allow attachments";
        public static string Ids_TemplateInstantMessagingAttachmentsMaxSize => "Maximum attachment size (MB)";
        public static string Ids_TemplateLanguageLabel => "Language";
        public static string Ids_TemplateMobileControlClientLanguage => "Client language";
        public static string Ids_TemplateMobileControlClientLanguage_Auto => "Automatic";
        /// <summary>
        /// Neither keep-alive label, nor Ids_TemplateMobileControlPopupDelay, states a unit.
        /// </summary>
        public static string Ids_TemplateMobileControlKeepAliveUMTS => "Keep-alive interval (mobile network)";
        public static string Ids_TemplateMobileControlKeepAliveWLAN => "Keep-alive interval (WLAN)";
        public static string Ids_TemplateMobileControlPopupDelay => "Popup delay";
        public static string Ids_TemplateMobileControlPopupModeExternal => "Popup for external calls";
        public static string Ids_TemplateMobileControlPopupModeInternal => "Popup for internal calls";
        public static string Ids_TemplateMobileControlPopupModeMobile => "Popup for mobile calls";
        public static string Ids_TemplateMobileControlSyncJournal => "Synchronize journal";
        /// <summary>
        /// The AnyDevice labels are one switch enabling the feature and four allowing the
        /// telephone, mobile, home office and user-defined numbers.
        /// </summary>
        public static string Ids_TemplateTelephonyAnyDeviceAllowHomeOfficeNumber => "Allow home office number";
        public static string Ids_TemplateTelephonyAnyDeviceAllowMobileTelephoneNumber => "Allow mobile number";
        public static string Ids_TemplateTelephonyAnyDeviceAllowTelephoneNumber => "Allow telephone number";
        public static string Ids_TemplateTelephonyAnyDeviceAllowUserDefinedNumber => "Allow user-defined number";
        public static string Ids_TemplateTelephonyAnyDeviceEnabled => "AnyDevice enabled";
        /// <summary>
        /// The separator goes between the two text parts with no spaces added:
        /// Ids_TemplateTelephonyArchiveJournalInterval(" ") gives Archive journal entries older
        /// than (days). A newline puts (days) on a second line, and a null separator joins them as
        /// older than(days).
        /// </summary>
        public static string Ids_TemplateTelephonyArchiveJournalInterval(object a_separator) => string.Format("Archive journal entries older than{0}(days)", a_separator);
        public static string Ids_TemplateTelephonyConferencingEnabled => "Conferencing enabled";
        public static string Ids_TemplateTelephonyConferencingSIPGateway => "Conferencing SIP gateway";
        /// <summary>
        /// Two labels read as exclusions, no notification for internal or picked-up calls, while
        /// Ids_TemplateTelephonyNotificationEMail turns on e-mail for missed calls.
        /// </summary>
        public static string Ids_TemplateTelephonyNotificationDeactivatedForInternalCalls => "No notification for internal calls";
        public static string Ids_TemplateTelephonyNotificationDeactivatedForPickedUpCalls => "No notification for picked-up calls";
        public static string Ids_TemplateTelephonyNotificationEMail => "E-mail notification for missed calls";
        public static string Ids_TemplateTelephonySoftphoneEnabled => "Softphone enabled";
        public static string Ids_TemplateTelephonySoftphoneMobileEnabled => "Mobile softphone enabled";
        public static string Ids_UCWebSmartphoneURL => "UC web smartphone URL";

        #endregion

        #region Template client

        /// <summary>
        /// The three chat behaviour labels describe the global chat as always available, available
        /// when not busy, and not available.
        /// </summary>
        public static string Ids_ChatBehaviour_GlobalChatIsAlwaysAvailable => "Global chat is always available";
        public static string Ids_ChatBehaviour_GlobalChatIsAvailableWhenNotBusy => "Global chat is available when not busy";
        public static string Ids_ChatBehaviour_GlobalChatIsNotAvailable => "Global chat is not available";
        public static string Ids_TemplateClientAddressbooksConnectToNotesDefaultContactsFolder => "Connect to the Notes default contacts folder";
        public static string Ids_TemplateClientAddressbooksConnectToOutlookDefaultContactsFolder => "Connect to the Outlook default contacts folder";
        public static string Ids_TemplateClientAddressbooksPrioritizeLocalAddressbooksHigherThanVDir => "Prefer local address books to the directory";
        /// <summary>
        /// Ids_TemplateClientCommanderAutoStart and
        /// Ids_TemplateClientCommanderAutoStartAndQuitWithGroupwareClient are two separate start
        /// options. The second also ties quitting to the groupware client.
        /// </summary>
        public static string Ids_TemplateClientCommanderAutoStart => "Start automatically";
        public static string Ids_TemplateClientCommanderAutoStartAndQuitWithGroupwareClient => "Start and quit with the groupware client";
        public static string Ids_TemplateClientCommanderAvailable => "Client available";
        public static string Ids_TemplateClientCommanderChatDoNotDisturb => "Do not disturb during chats";
        public static string Ids_TemplateClientCommanderReplaceOSPhoneDialer => "Replace the system phone dialer";
        public static string Ids_TemplateClientConversationsPopOut => "Pop out conversations";
        public static string Ids_TemplateClientDashboardAutoActivateInContactCard => "Activate dashboard in contact card";
        public static string Ids_TemplateClientDashboardAutoActivateInConversations => "Activate dashboard in conversations";
        public static string Ids_TemplateClientDashboardAvailable => "Dashboard available";
        public static string Ids_TemplateClientDashboardShowBeforePickup => "Show dashboard before pickup";
        public static string Ids_TemplateClientDashboardUrl => "Dashboard URL";
        /// <summary>
        /// The hotkey labels cover four actions: bring to front, dial/search, hang up and pick up.
        /// Ids_TemplateClientHotkeyDuplicates and Ids_TemplateClientHotkeyMissing are the
        /// validation texts for a key used twice and for an active hotkey without a key.
        /// </summary>
        public static string Ids_TemplateClientHotkeyBringToFrontActive => "Hotkey: bring to front";
        public static string Ids_TemplateClientHotkeyDialSearchActive => "Hotkey: dial/search";
        public static string Ids_TemplateClientHotkeyDuplicates => "The same hotkey is used more than once.";
        public static string Ids_TemplateClientHotkeyHangupActive => "Hotkey: hang up";
        public static string Ids_TemplateClientHotkeyMissing => "Please select a key for each active hotkey.";
        /// <summary>
        /// The modifier key names are short forms, Alt, Ctrl and Shift, and are English like every
        /// other text in this class.
        /// </summary>
        public static string Ids_TemplateClientHotkeyModifierAlt => "Alt";
        public static string Ids_TemplateClientHotkeyModifierControl => "Ctrl";
        public static string Ids_TemplateClientHotkeyModifierShift => "Shift";
        public static string Ids_TemplateClientHotkeyPickupActive => "Hotkey: pick up";
        public static string Ids_TemplateClientMiscOfficePresenceIntegrationActive => "Office presence integration";
        public static string Ids_TemplateClientMobileAvailable => "Mobile client available";
        public static string Ids_TemplateClientNavigationBarCollapsed => "Navigation bar collapsed";
        /// <summary>
        /// Ten settings-page visibility labels follow, one per client settings page, from address
        /// books to voicemail.
        /// </summary>
        public static string Ids_TemplateClientSettingPageAddressbooksVisible => "Show address books page";
        public static string Ids_TemplateClientSettingPageFaxVisible => "Show fax page";
        public static string Ids_TemplateClientSettingPageGeneralVisible => "Show general page";
        public static string Ids_TemplateClientSettingPageHotkeyVisible => "Show hotkeys page";
        public static string Ids_TemplateClientSettingPageInstantMessagingVisible => "Show instant messaging page";
        public static string Ids_TemplateClientSettingPageLoggingVisible => "Show logging page";
        public static string Ids_TemplateClientSettingPagePresenceVisible => "Show presence page";
        public static string Ids_TemplateClientSettingPageSmsVisible => "Show SMS page";
        public static string Ids_TemplateClientSettingPageTelephonyVisible => "Show telephony page";
        public static string Ids_TemplateClientSettingPageVoicemailVisible => "Show voicemail page";
        public static string Ids_TemplateClientTeamviewPanelActive => "Team view panel";

        #endregion

        #region Template presence

        /// <summary>
        /// These forwarding targets start in lower case, which reads correctly inside the redirect
        /// sentences:
        /// Ids_PresenceProfileTemplatesRedirectAll(Ids_CallForwardingNumberTemplateMobile) gives
        /// Forward all calls to mobile number.
        /// </summary>
        public static string Ids_CallForwardingNumberTemplateMobile => "mobile number";
        public static string Ids_CallForwardingNumberTemplatePrivate => "private number";
        public static string Ids_CallForwardingNumberTemplateVoicemailCompany => "company voicemail";
        public static string Ids_CallForwardingNumberTemplateVoicemailPrivate => "private voicemail";
        public static string Ids_ForwardingNumber => "Forwarding number";
        public static string Ids_ForwardingType => "Forwarding";
        public static string Ids_MsTeamsSyncRemmemberLogindata => "Remember Microsoft Teams login data";
        public static string Ids_PresenceProfileTemplatesColActive => "Active";
        public static string Ids_PresenceProfileTemplatesColForwarding => "Forwarding";
        public static string Ids_PresenceProfileTemplatesColPatternName => "Profile";
        public static string Ids_PresenceProfileTemplatesColStatusName => "Status";
        public static string Ids_PresenceProfileTemplatesColStatusText => "Status text";
        /// <summary>
        /// Each redirect text takes a target except RedirectBusy, RedirectNoChange and RedirectOff.
        /// Ids_PresenceProfileTemplatesRedirectFwdBusy("private voicemail") gives Forward when busy
        /// to private voicemail. Ids_PresenceProfileTemplatesRedirectTime("2001") gives Forward
        /// after a delay to 2001; the delay itself is not part of the text.
        /// </summary>
        public static string Ids_PresenceProfileTemplatesRedirectAll(object a_target) => string.Format("Forward all calls to {0}", a_target);
        public static string Ids_PresenceProfileTemplatesRedirectBusy => "Busy";
        public static string Ids_PresenceProfileTemplatesRedirectExternal(object a_target) => string.Format("Forward external calls to {0}", a_target);
        public static string Ids_PresenceProfileTemplatesRedirectFwdBusy(object a_target) => string.Format("Forward when busy to {0}", a_target);
        public static string Ids_PresenceProfileTemplatesRedirectInternal(object a_target) => string.Format("Forward internal calls to {0}", a_target);
        public static string Ids_PresenceProfileTemplatesRedirectNoChange => "No change";
        public static string Ids_PresenceProfileTemplatesRedirectOff => "Forwarding off";
        public static string Ids_PresenceProfileTemplatesRedirectTime(object a_target) => string.Format("Forward after a delay to {0}", a_target);
        public static string Ids_PresenceState => "Presence status";
        public static string Ids_ProfileActive => "Active";
        public static string Ids_ProfileName => "Profile name";
        public static string Ids_TeamInfo => "Team info";
        public static string Ids_TemplatePresenceAllowAddProfileTemplates => "Allow users to add profiles";
        public static string Ids_TemplatePresenceAllowClientSideOffice365Adjustment => "Allow client-side Office 365 synchronization";
        /// <summary>
        /// Ids_TemplatePresenceAlwaysUseDefaultProfileTemplate labels a switch, and
        /// Ids_TemplatePresenceDefaultProfileTemplate labels the chosen default profile.
        /// </summary>
        public static string Ids_TemplatePresenceAlwaysUseDefaultProfileTemplate => "Always use the default profile";
        public static string Ids_TemplatePresenceAutomaticCalendarSyncEnabled => "Synchronize calendar automatically";
        /// <summary>
        /// Automatic profile activation has three triggers, each with its own label: client start,
        /// client quit and user inactivity. The inactivity period is labeled by
        /// Ids_TemplatePresenceSetInactiveAfter, in minutes.
        /// </summary>
        public static string Ids_TemplatePresenceAutomaticPresenceProfileActivationOnAppQuit => "Activate profile when the client quits";
        public static string Ids_TemplatePresenceAutomaticPresenceProfileActivationOnAppStart => "Activate profile when the client starts";
        public static string Ids_TemplatePresenceAutomaticPresenceProfileActivationOnUserInactivity => "Activate profile when the user is inactive";
        public static string Ids_TemplatePresenceCompatibilityEnabled => "Compatibility mode";
        public static string Ids_TemplatePresenceDefaultProfileTemplate => "Default profile";
        /// <summary>
        /// Ids_TemplatePresenceDefaultsOn and Ids_TemplatePresenceDefaultsOnReadOnly describe two
        /// default modes, one the user can change and one read-only.
        /// </summary>
        public static string Ids_TemplatePresenceDefaultsOn => "Default, user can change";
        public static string Ids_TemplatePresenceDefaultsOnReadOnly => "Default, read-only";
        public static string Ids_TemplatePresenceDeleteUserCreatedProfiles => "Delete profiles created by users";
        public static string Ids_TemplatePresenceGraphApiApplicationsForOffice365 => "Graph application for Office 365";
        public static string Ids_TemplatePresenceNoSyncPresenceWithSkype => "No synchronization";
        public static string Ids_TemplatePresenceResetUserChanges => "Reset user changes";
        public static string Ids_TemplatePresenceSetInactiveAfter => "Set inactive after (minutes)";
        public static string Ids_TemplatePresenceSetInactiveWhenConsoleLocked => "Set inactive when the workstation is locked";
        /// <summary>
        /// The synchronization labels come in groups: direction (both ways), method (local client
        /// or server), and appointment matching (category, or category or status). A further group
        /// sets what is synchronized (telephone status alone, or with presence status), and a
        /// separate no-synchronization label turns it off.
        /// </summary>
        public static string Ids_TemplatePresenceSkypeForBusinessPresenceSyncBidirectional => "Synchronize in both directions";
        public static string Ids_TemplatePresenceSkypeForBusinessPresenceSyncMethodByLocal => "Synchronize through the local client";
        public static string Ids_TemplatePresenceSkypeForBusinessPresenceSyncMethodByServer => "Synchronize through the server";
        public static string Ids_TemplatePresenceSyncAppointmentsByCategory => "Synchronize appointments by category";
        public static string Ids_TemplatePresenceSyncAppointmentsByCategoryOrStatus => "Synchronize appointments by category or status";
        public static string Ids_TemplatePresenceSyncByTelephoneAndPresenceStatus => "Synchronize telephone and presence status";
        public static string Ids_TemplatePresenceSyncByTelephoneStatus => "Synchronize telephone status only";
        public static string Ids_TemplatePresenceSyncCalendarModeClient => "Synchronize calendar through the client";
        public static string Ids_TemplatePresenceSyncCalendarModeServer => "Synchronize calendar through the server";
        /// <summary>
        /// Ids_TemplatePresenceSyncPrefetch states its unit, days, in the text, as
        /// Ids_TemplatePresenceSetInactiveAfter does with minutes.
        /// </summary>
        public static string Ids_TemplatePresenceSyncPrefetch => "Prefetch appointments (days)";
        public static string Ids_TemplatePresenceUseSubjectAsTeamInfo => "Use the appointment subject as team info";

        #endregion

        #region Tree

        /// <summary>
        /// Each tree node has a name property and a _Description property with the same stem, such
        /// as Ids_Tree_Administrators and Ids_Tree_Administrators_Description. Exceptions.GetText
        /// finds either, since both are string properties; for example "ids_tree_licenses" returns
        /// Licenses.
        /// </summary>
        public static string Ids_Tree_Administrators => "Administrators";
        public static string Ids_Tree_Administrators_Description => "The administrators of the server.";
        public static string Ids_Tree_Administrators_Log => "Administrator log";
        public static string Ids_Tree_Administrators_Log_Description => "The changes the administrators made.";
        public static string Ids_Tree_AtlasServer => "Server settings";
        public static string Ids_Tree_AtlasServer_Description => "The general settings of the server.";
        public static string Ids_Tree_AtlasServer_EMailGateway => "E-mail gateway";
        public static string Ids_Tree_AtlasServer_EMailGateway_Description => "The mail server with which the server sends its messages.";
        /// <summary>
        /// Three descriptions, for CallCenter, ConfigurationRoot and Telephony, have no name
        /// property with the same stem; every other stem in this region has both. So
        /// GetText("ids_tree_callcenter") returns that name itself.
        /// </summary>
        public static string Ids_Tree_CallCenter_Description => "The call center.";
        public static string Ids_Tree_CallCenter_Groups => "Call center groups";
        public static string Ids_Tree_CallCenter_Groups_Description => "The groups of the call center.";
        public static string Ids_Tree_CallCenter_Music => "Music on hold";
        public static string Ids_Tree_CallCenter_Music_Description => "The music on hold of the call center.";
        public static string Ids_Tree_ConfigurationRoot_Description => "The configuration of the server.";
        public static string Ids_Tree_Connectors => "Connectors";
        public static string Ids_Tree_Connectors_Description => "The directory connectors that import the users.";
        public static string Ids_Tree_ExtendedSearch => "Extended search";
        public static string Ids_Tree_ExtendedSearch_Description => "Searches all users by their settings.";
        public static string Ids_Tree_Federation => "Federation";
        public static string Ids_Tree_Federation_Description => "The federation with other servers.";
        public static string Ids_Tree_Graph => "Microsoft Graph";
        public static string Ids_Tree_Graph_Description => "The connection to Microsoft Graph.";
        public static string Ids_Tree_Graph_Apps => "Graph apps";
        public static string Ids_Tree_Graph_Apps_Description => "The apps registered with Microsoft Graph.";
        public static string Ids_Tree_Graph_Settings => "Graph settings";
        public static string Ids_Tree_Graph_Settings_Description => "The settings for Microsoft Graph.";
        /// <summary>
        /// The license node's stem has three extensions, LineInfo, Packages and UserInfo, each
        /// paired with a description.
        /// </summary>
        public static string Ids_Tree_Licenses => "Licenses";
        public static string Ids_Tree_Licenses_Description => "The licenses of the server.";
        public static string Ids_Tree_Licenses_LineInfo => "Line licenses";
        public static string Ids_Tree_Licenses_LineInfo_Description => "The licenses the lines take.";
        public static string Ids_Tree_Licenses_Packages => "License packages";
        public static string Ids_Tree_Licenses_Packages_Description => "The installed license packages.";
        public static string Ids_Tree_Licenses_UserInfo => "User licenses";
        public static string Ids_Tree_Licenses_UserInfo_Description => "The licenses the users take.";
        public static string Ids_Tree_Logging => "Log";
        public static string Ids_Tree_Logging_Description => "The log of the server.";
        public static string Ids_Tree_Logging_OtherContext => "Server modules";
        public static string Ids_Tree_Logging_OtherContext_Description => "The logs of the other server modules.";
        public static string Ids_Tree_Logging_PBX => "PBX logs";
        public static string Ids_Tree_Logging_PBX_Description => "The logs of the PBXs.";
        public static string Ids_Tree_OrganizationRoot => "Organization";
        public static string Ids_Tree_OrganizationRoot_Description => "The branches with their configuration groups and users.";
        /// <summary>
        /// The password complexity node's description speaks of users locked by the password rules,
        /// the same situation the lock reason Ids_PasswordComplexityLockUser names.
        /// </summary>
        public static string Ids_Tree_PasswordComplexity => "Password complexity";
        public static string Ids_Tree_PasswordComplexity_Description => "The users that the password rules have locked.";
        public static string Ids_Tree_ServerRoot => "Atlas Server";
        public static string Ids_Tree_ServerRoot_Description => "The local Atlas server.";
        public static string Ids_Tree_Stats => "Statistics";
        public static string Ids_Tree_Stats_Description => "The statistics of the server.";
        public static string Ids_Tree_Stats_Data => "Personal data";
        public static string Ids_Tree_Stats_Data_Description => "The personal data the statistics hold about the users.";
        public static string Ids_Tree_Stats_GeneralSettings => "General settings";
        public static string Ids_Tree_Stats_GeneralSettings_Description => "The general settings of the statistics.";
        public static string Ids_Tree_Stats_Groups => "Statistics groups";
        public static string Ids_Tree_Stats_Groups_Description => "The groups the statistics evaluate.";
        public static string Ids_Tree_Stats_License => "Statistics licenses";
        public static string Ids_Tree_Stats_License_Description => "The licenses of the statistics.";
        public static string Ids_Tree_Teams => "Teams";
        public static string Ids_Tree_Teams_Description => "The teams of the contact list.";
        public static string Ids_Tree_Teams_Groups => "Workgroups and monitoring groups";
        public static string Ids_Tree_Teams_Groups_Description => "The workgroups and monitoring groups.";
        public static string Ids_Tree_Telephony_Description => "The telephony (CTI) of the server.";
        public static string Ids_Tree_Telephony_DialParameters => "Dialing parameters";
        public static string Ids_Tree_Telephony_DialParameters_Description => "The dialing parameters of the PBXs and lines.";
        public static string Ids_Tree_Telephony_Lines => "Lines";
        public static string Ids_Tree_Telephony_Lines_Description => "The lines of the PBXs.";
        public static string Ids_Tree_Telephony_MobileControlDevices => "Mobile Control devices";
        public static string Ids_Tree_Telephony_MobileControlDevices_Description => "The devices registered with Mobile Control.";
        /// <summary>
        /// Three PBX kinds have node texts by stem: Fixnet, FreeSwitch and Mobile.
        /// </summary>
        public static string Ids_Tree_Telephony_PBX => "PBXs";
        public static string Ids_Tree_Telephony_PBX_Description => "The PBXs of the telephony.";
        public static string Ids_Tree_Telephony_PBX_Fixnet => "Fixed network";
        public static string Ids_Tree_Telephony_PBX_Fixnet_Description => "The PBXs of the fixed network.";
        public static string Ids_Tree_Telephony_PBX_FreeSwitch => "FreeSWITCH";
        public static string Ids_Tree_Telephony_PBX_FreeSwitch_Description => "The FreeSWITCH PBXs and gateways.";
        public static string Ids_Tree_Telephony_PBX_Mobile => "Mobile";
        public static string Ids_Tree_Telephony_PBX_Mobile_Description => "The mobile PBXs (Mobile Control).";
        public static string Ids_Tree_Telephony_Satellites => "Satellite servers";
        public static string Ids_Tree_Telephony_Satellites_Description => "The satellite servers of the telephony.";
        public static string Ids_Tree_Telephony_Settings => "Telephony settings";
        public static string Ids_Tree_Telephony_Settings_Description => "The general settings of the telephony.";
        public static string Ids_Tree_Templates => "Templates";
        public static string Ids_Tree_Templates_Description => "The defaults for new templates.";
        /// <summary>
        /// The unified messaging stems go deepest. Ids_Tree_UMS_PhoneAccess extends to
        /// AutoAttendants, Common, MessageWaiting and Workflows, while Ids_Tree_UMS_Fax and
        /// Ids_Tree_UMS_SMS extend to Queue and Gateways.
        /// </summary>
        public static string Ids_Tree_UMS => "Unified messaging";
        public static string Ids_Tree_UMS_Description => "Fax, SMS, voicemail and phone access.";
        public static string Ids_Tree_UMS_Fax => "Fax";
        public static string Ids_Tree_UMS_Fax_Description => "The fax settings.";
        public static string Ids_Tree_UMS_Fax_Queue => "Fax queue";
        public static string Ids_Tree_UMS_Fax_Queue_Description => "The faxes waiting to be sent.";
        public static string Ids_Tree_UMS_General => "General settings";
        public static string Ids_Tree_UMS_General_Description => "The general settings of unified messaging.";
        public static string Ids_Tree_UMS_ISDNGateway => "ISDN gateway";
        public static string Ids_Tree_UMS_ISDNGateway_Description => "The ISDN gateway of unified messaging.";
        public static string Ids_Tree_UMS_PhoneAccess => "Phone access";
        public static string Ids_Tree_UMS_PhoneAccess_Description => "The phone access to the mailboxes.";
        public static string Ids_Tree_UMS_PhoneAccess_AutoAttendants => "Auto attendants";
        public static string Ids_Tree_UMS_PhoneAccess_AutoAttendants_Description => "The auto attendants.";
        public static string Ids_Tree_UMS_PhoneAccess_Common => "Phone access settings";
        public static string Ids_Tree_UMS_PhoneAccess_Common_Description => "The settings of the phone access.";
        public static string Ids_Tree_UMS_PhoneAccess_MessageWaiting => "Message waiting";
        public static string Ids_Tree_UMS_PhoneAccess_MessageWaiting_Description => "The message waiting indication.";
        public static string Ids_Tree_UMS_PhoneAccess_Workflows => "Workflows";
        public static string Ids_Tree_UMS_PhoneAccess_Workflows_Description => "The call workflows.";
        public static string Ids_Tree_UMS_SMS => "SMS";
        public static string Ids_Tree_UMS_SMS_Description => "The SMS settings.";
        public static string Ids_Tree_UMS_SMS_Gateways => "SMS gateways";
        public static string Ids_Tree_UMS_SMS_Gateways_Description => "The gateways through which SMS are sent.";
        public static string Ids_Tree_UMS_Services => "Services";
        public static string Ids_Tree_UMS_Services_Description => "The services of unified messaging.";
        public static string Ids_Tree_UMS_Trace => "Trace";
        public static string Ids_Tree_UMS_Trace_Description => "The trace of unified messaging.";

        #endregion

        #region UMS

        /// <summary>
        /// Quotes the object name that the UMS module did not return: ("FaxQueue") gives The object
        /// "FaxQueue" could not be got from the UMS module.
        /// </summary>
        public static string Ids_ExceptionCantGetModulexObjectFromUMSModule(object a_objectName) => string.Format("The object \"{0}\" could not be got from the UMS module.", a_objectName);
        public static string Ids_UMSFaxQueueContinue => "Fax queue continued";
        /// <summary>
        /// The fax queue texts name one job, several or all. Ids_UMSFaxQueueDelete(17) gives Fax
        /// job 17, Ids_UMSFaxQueueDeleteMultiple("17, 18") gives Fax jobs 17, 18, and the
        /// prioritize variants append (prioritized). The multiple forms take one preformatted
        /// value.
        /// </summary>
        public static string Ids_UMSFaxQueueDelete(object a_job) => string.Format("Fax job {0}", a_job);
        public static string Ids_UMSFaxQueueDeleteAll => "All fax jobs";
        public static string Ids_UMSFaxQueueDeleteMultiple(object a_jobs) => string.Format("Fax jobs {0}", a_jobs);
        public static string Ids_UMSFaxQueuePrioritize(object a_job) => string.Format("Fax job {0} (prioritized)", a_job);
        public static string Ids_UMSFaxQueuePrioritizeMultiple(object a_jobs) => string.Format("Fax jobs {0} (prioritized)", a_jobs);
        /// <summary>
        /// Puts the suspend period in parentheses as given. A TimeSpan of one hour prints as Fax
        /// queue stopped (01:00:00), because string.Format uses the TimeSpan's default ToString.
        /// </summary>
        public static string Ids_UMSFaxQueueStop(object a_suspendPeriod) => string.Format("Fax queue stopped ({0})", a_suspendPeriod);
        public static string Ids_UMSServicesDeleteServiceLogfiles => "Service log files";

        #endregion

        #region User

        public static string Ids_AccountName => "Account name";
        public static string Ids_ActionResolveWindowsSid => "Resolve Windows account";
        public static string Ids_ActionUserPasswordReset_PasswordModeAutomatic => "Generate password automatically";
        public static string Ids_ActionUserPasswordReset_PasswordModeManual => "Enter password manually";
        /// <summary>
        /// The reset texts are a Begin and a Finish around seven step labels: two for the contact
        /// list, three for security and two for settings.
        /// </summary>
        public static string Ids_ActionUserResetBase_Begin => "Reset of users started";
        public static string Ids_ActionUserResetBase_ContactList_Reload => "Reload contact list";
        public static string Ids_ActionUserResetBase_ContactList_Repair => "Repair contact list";
        public static string Ids_ActionUserResetBase_Finish => "Reset of users finished";
        public static string Ids_ActionUserResetBase_Security_Password => "Reset password";
        public static string Ids_ActionUserResetBase_Security_Relationships => "Reset relationships";
        public static string Ids_ActionUserResetBase_Security_VoicemailPin => "Reset voicemail PIN";
        public static string Ids_ActionUserResetBase_Settings_ConnectClient => "Reset client settings";
        public static string Ids_ActionUserResetBase_Settings_Presence => "Reset presence settings";
        /// <summary>
        /// Ids_AdminAccountAllow states that an administrator account needs both the Windows login
        /// and the server login, labeled by Ids_AllowWinLogin and Ids_AllowXServerLogin.
        /// Ids_MapiWithoutWinLogin ties mailbox access to the Windows login. Both are texts only,
        /// and no check in this class raises them.
        /// </summary>
        public static string Ids_AdminAccountAllow => "The administrator account must be allowed to log in with Windows and to the server.";
        public static string Ids_AllowOtherLogin => "Allow login with another system";
        public static string Ids_AllowWinLogin => "Allow Windows login";
        public static string Ids_AllowXServerLogin => "Allow server login";
        /// <summary>
        /// The Cfg user labels name five numbers (direct access, fax, SMS receiver, SMS sender and
        /// voicemail) plus the mailbox user name. Ids_FaxNumber further down repeats Fax number as
        /// its own property.
        /// </summary>
        public static string Ids_CfgUserDirectAccesCallNumber => "Direct access number";
        public static string Ids_CfgUserFaxNumber => "Fax number";
        public static string Ids_CfgUserMailBoxUserName => "Mailbox user name";
        public static string Ids_CfgUserSMSReceiverCallNumber => "SMS receiver number";
        public static string Ids_CfgUserSMSSenderCallNumber => "SMS sender number";
        public static string Ids_CfgUserVoiceMailCallNumber => "Voicemail number";
        public static string Ids_City => "City";
        public static string Ids_Company => "Company";
        public static string Ids_Country => "Country";
        public static string Ids_Department => "Department";
        public static string Ids_Email => "E-mail";
        /// <summary>
        /// Ids_EmptyResource fills in why a Windows account could not be resolved: ("Access
        /// denied") gives The Windows account could not be resolved: Access denied.
        /// Ids_ErrNoValidWindowsSid quotes the account text instead: ("S-1-5") gives "S-1-5" is not
        /// a valid Windows account.
        /// </summary>
        public static string Ids_EmptyResource(object a_message) => string.Format("The Windows account could not be resolved: {0}", a_message);
        /// <summary>
        /// Quotes the clashing name: ("user7") gives A user named "user7" already exists.
        /// </summary>
        public static string Ids_ErrNotUniqueObjectUser(object a_userName) => string.Format("A user named \"{0}\" already exists.", a_userName);
        public static string Ids_ErrNoValidWindowsSid(object a_windowsSid) => string.Format("\"{0}\" is not a valid Windows account.", a_windowsSid);
        /// <summary>
        /// These prefixes carry no placeholder and end in two ways. Ids_ErrPasswordChangeException
        /// and Ids_ErrUserSaveException end in a bare colon; the PIN, delete, lock and unlock
        /// prefixes end in a colon and a space. Appending Timeout gives The password could not be
        /// changed:Timeout but The user could not be locked: Timeout.
        /// </summary>
        public static string Ids_ErrPasswordChangeException => "The password could not be changed:";
        public static string Ids_ErrPinChangeException => "The voicemail PIN could not be changed: ";
        /// <summary>
        /// The create, move and properties errors take the message as a placeholder instead.
        /// Ids_ErrUserMoveException("user7", "Access denied") gives The user "user7" could not be
        /// moved: Access denied. Ids_ErrUserPropertiesException ends in its own period, so a
        /// message that already ends in one yields two.
        /// </summary>
        public static string Ids_ErrUserCreateException(object a_message) => string.Format("The user could not be created: {0}", a_message);
        public static string Ids_ErrUserDeleteException => "The user could not be deleted: ";
        public static string Ids_ErrUserLockException => "The user could not be locked: ";
        public static string Ids_ErrUserMoveException(object a_userName, object a_message) => string.Format("The user \"{0}\" could not be moved: {1}", a_userName, a_message);
        /// <summary>
        /// The destination-missing texts for moving one user or several are separate properties,
        /// and neither takes a count.
        /// </summary>
        public static string Ids_ErrUserMoveExceptionDestinationMissing => "Please select where to move the user.";
        public static string Ids_ErrUserMoveExceptionDestinationMissing_Multiple => "Please select where to move the users.";
        public static string Ids_ErrUserPropertiesException(object a_message) => string.Format("The user properties could not be read: {0}.", a_message);
        public static string Ids_ErrUserPropertiesExceptionNotFound => "The user was not found.";
        public static string Ids_ErrUserSaveException => "The user could not be saved:";
        public static string Ids_ErrUserUnlockException => "The user could not be unlocked: ";
        /// <summary>
        /// Ids_ErrWrongPinConfirm and Ids_ErrWrongPwdConfirm are fixed sentences.
        /// Exceptions.ThrowWrongConfirmation builds its message from Ids_ErrWrongConfirmation
        /// instead, so it never throws with these texts.
        /// </summary>
        public static string Ids_ErrWrongPinConfirm => "The PIN and its confirmation do not match.";
        public static string Ids_ErrWrongPwdConfirm => "The password and its confirmation do not match.";
        public static string Ids_FaxNumber => "Fax number";
        public static string Ids_FirstName => "First name";
        public static string Ids_HomeNumber => "Private number";
        public static string Ids_HomeOffice => "Home office number";
        /// <summary>
        /// Ids_Interlock and Ids_InterlockDescr read Locked and Reason for lock, the same words as
        /// Ids_ActionAdministratorLocked and Ids_ActionAdministratorLockDescription, as separate
        /// literals.
        /// </summary>
        public static string Ids_Interlock => "Locked";
        public static string Ids_InterlockDescr => "Reason for lock";
        public static string Ids_LastName => "Last name";
        public static string Ids_LiteralSIPPassword => "SIP password";
        public static string Ids_LiteralSIPUserName => "SIP user name";
        public static string Ids_LoginOtherSystemID => "System ID";
        public static string Ids_LoginOtherSystemType => "System type";
        public static string Ids_MapiWithoutWinLogin => "Outlook mailbox access requires Windows login.";
        public static string Ids_MenuActionAdvanced => "Advanced";
        public static string Ids_MenuActionPasswordReset => "Reset password";
        public static string Ids_MenuActionUserDelete => "Delete user";
        public static string Ids_MenuActionUserFMCConfigurationResources(object a_feature) => string.Format("{0} configuration", a_feature);
        public static string Ids_MenuActionUserLockAccount => "Lock user";
        public static string Ids_MenuActionUserMobileControlConfigurationResources => "Mobile control configuration";
        public static string Ids_MenuActionUserMove => "Move user";
        public static string Ids_MenuActionUserMoveMultiple => "Move users";
        public static string Ids_MenuActionUserNew => "New user";
        public static string Ids_MenuActionUserReset => "Reset user";
        public static string Ids_MenuActionUserResetMultiple => "Reset users";
        public static string Ids_MenuActionUserTestVoicemail => "Test voicemail";
        public static string Ids_MenuActionUserUnlockAccount => "Unlock user";
        public static string Ids_MenuActionUserVoicemailPinReset => "Reset voicemail PIN";
        /// <summary>
        /// The single and multiple voicemail PIN reset confirmations follow the same pattern as the
        /// delete confirmations, each a fixed sentence.
        /// </summary>
        public static string Ids_MenuActionUserVoicemailPinResetConfirm => "Do you really want to reset the voicemail PIN of the user?";
        public static string Ids_MenuActionUserVoicemailPinResetConfirmMultiple => "Do you really want to reset the voicemail PINs of the selected users?";
        public static string Ids_MenuActionUserVoicemailPinResetMultiple => "Reset voicemail PINs";
        public static string Ids_MenuActionVoicemailPinChange => "Change voicemail PIN";
        public static string Ids_MobileNumber => "Mobile number";
        /// <summary>
        /// Ids_MsgUserLockedManual and Ids_PasswordComplexityLockUser are two lock reasons: one for
        /// a lock set by an administrator, one for a lock caused by password complexity.
        /// </summary>
        public static string Ids_MsgUserLockedManual => "Locked by the administrator";
        public static string Ids_NewPassword => "New password";
        public static string Ids_NewVoicemailPin => "New voicemail PIN";
        public static string Ids_NoLineDefined => "The user has no line.";
        public static string Ids_OtherVLineWithoutNumber => "Please enter a call number for the line.";
        /// <summary>
        /// Ids_Password and Ids_PasswordConfirm are what ThrowWrongConfirmation resolves for
        /// "ids_password" and "ids_passwordconfirm". Renaming either makes that message show the
        /// raw name, for example ids_password and Confirm password do not match.
        /// </summary>
        public static string Ids_Password => "Password";
        public static string Ids_PasswordComplexityLockUser => "Locked because the password is not complex enough";
        public static string Ids_PasswordConfirm => "Confirm password";
        public static string Ids_Position => "Position";
        public static string Ids_PostalCode => "Postal code";
        /// <summary>
        /// Ids_PrimaryLineSource is the field caption for four choices: dynamic line, line of the
        /// PBX, no line and other line. Ids_OtherVLineWithoutNumber is the text for an other line
        /// without a call number, and Ids_ExtendedSearch_DynamicLine repeats Dynamic line
        /// separately.
        /// </summary>
        public static string Ids_PrimaryLineSource => "Primary line";
        public static string Ids_PrimaryLineSourceDynamic => "Dynamic line";
        public static string Ids_PrimaryLineSourceGeneric => "Line of the PBX";
        public static string Ids_PrimaryLineSourceNoLine => "No line";
        public static string Ids_PrimaryLineSourceOther => "Other line";
        public static string Ids_RoomNumber => "Room number";
        public static string Ids_Salutation => "Salutation";
        public static string Ids_Street => "Street";
        public static string Ids_TelephoneNumber => "Telephone number";
        public static string Ids_Title => "Title";
        /// <summary>
        /// Four user-defined field labels, numbered 1 to 4 in both name and text.
        /// </summary>
        public static string Ids_UserDef1 => "User-defined 1";
        public static string Ids_UserDef2 => "User-defined 2";
        public static string Ids_UserDef3 => "User-defined 3";
        public static string Ids_UserDef4 => "User-defined 4";
        /// <summary>
        /// Ids_UserLanguage and Ids_UserLanguageDefault label the language field and its default
        /// entry. Language.GetUserLanguage reduces the client locale to two letters, so "de-DE"
        /// becomes "de". It returns "en" for a missing or blank locale or when CultureInfo throws
        /// CultureNotFoundException.
        /// </summary>
        public static string Ids_UserLanguage => "Language";
        public static string Ids_UserLanguageDefault => "Default";
        public static string Ids_UserRelationshipRoleAssistant => "Assistant";
        public static string Ids_UserRelationshipRoleVip => "VIP";
        public static string Ids_UserXmppAddress => "XMPP address";
        public static string Ids_VLinesName => "Name";
        /// <summary>
        /// Exceptions.GetText resolves "ids_voicemailpinconfirm" to Confirm voicemail PIN, so this
        /// label can fill either side of a confirmation message built from
        /// Ids_ErrWrongConfirmation.
        /// </summary>
        public static string Ids_VoicemailPinConfirm => "Confirm voicemail PIN";
        public static string Ids_WinAccountName => "Windows account";

        #endregion
    }
}
