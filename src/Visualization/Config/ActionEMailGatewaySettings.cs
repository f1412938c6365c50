/*
 * Loads the e-mail gateway settings from the message store settings manager into a
 * CFGEMailGatewaySettings parameter object, and writes an edited copy back. GetParameter builds
 * the parameter with its choice lists and field labels, then InitializeParameter fills it with the
 * stored values. InitializeParameter also builds an extended-settings table by reflection over the
 * public static fields of ExtendedProperties. A change listener is attached last. Execute reads
 * the edited parameter and, only if it reports a change, copies its values and the extended-table
 * rows into the settings, stores them on the manager and asks the message store services to reload
 * the mail server and relay settings. It can then send a test mail, and any exception is logged
 * and returned as an error result.
 */
using System;
using System.Reflection;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.ExtensionMethods.String;
using CALBEREL.Atlas.MessageStore;
using CALBEREL.Atlas.Visualization;
using Base = CALBEREL.Atlas.Config.Base;

namespace CALBEREL.Atlas.Visualization.Config
{
    /// <summary>
    /// Description of ActionEMailGatewaySettings.
    /// </summary>
    [ATVisualActionTypeAttribute(ActionType = ATVisualActionTypes.System | ATVisualActionTypes.Container, IsContainerAction = true)]
    public class ActionEMailGatewaySettings : ATVisualAction
    {
        public ActionEMailGatewaySettings()
            : base()
        {}

        private const string EXTERNALPORT = "25";
        private const string NAME_EXTERNALPORT = "ExternalPort";

        // just to show an SMTP encryption mode as 'selected by default'
        private const MessageStoreCltDefines.SMTPEncryptionModes DEFAULT_ENCRYPTIONMODE = MessageStoreCltDefines.SMTPEncryptionModes.Enabled;

        public override string ActionID
        {
            get
            {
                return "AtlasServer.EMailGateway.ActionEMailGatewaySettings";
            }
        }

        public override string DisplayName
        {
            get
            {
                return ResX.Ids_ActionMailServerSettings;
            }
        }

        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            try
            {
                // A parameter of another type makes this cast throw; the outer catch turns that
                // into an error result.
                var param = (CFGEMailGatewaySettings)a_param;
                // The services reference may be null; the settings are still saved, but the reload
                // calls and the test mail are then skipped.
                var msClt = Base.MessageStore.MessageStoreServices;

                // With no changes, the save block is skipped entirely, but a requested test mail
                // is still sent below.
                if (param.HasChanged())
                {
                    var smMan = Base.MessageStore.MessageStoreSettingsManager;
                    // The settings object is edited here and assigned back to the manager once all
                    // values are set, after the extended settings loop.
                    var settings = smMan.MessageStoreSettings;
                    settings.CheckExternalMailserver = param.UseExternalMailServer;
                    settings.ExternalMailserverType = param.ExternalMailServerType;

                    // The address, port, credentials and encryption mode are copied only while the
                    // external server is enabled; otherwise those stored values are left as they
                    // were.
                    if (settings.CheckExternalMailserver)
                    {
                        settings.CheckExternalMailserverSMTPAuthenticate = param.UsesSMTPAuthentication;
                        settings.ExternalMailserver = param.ExternalMailServerAddress;

                        // An empty or blank port is stored as 0, the same value
                        // InitializeParameter shows as an empty field. For example, "587" becomes
                        // 587. A non-numeric text such as "abc" makes int.Parse throw, so the
                        // assignment back to the manager is not reached and an error result is
                        // returned.
                        if (string.IsNullOrWhiteSpace(param.ExternalMailServerPort))
                        {
                            settings.ExternalMailserverPortSmtp = 0;
                        }
                        else
                        {
                            settings.ExternalMailserverPortSmtp = int.Parse(param.ExternalMailServerPort);
                        }

                        // With encryption unchecked, Disabled is stored whatever mode is selected.
                        // InitializeParameter reverses this: a stored Disabled shows as an
                        // unchecked box with the default mode preselected.
                        settings.ExternalMailserverSMTPEncryptionMode = param.UsesSMTPEncryption ?
                            param.SMTPEncryptionMode : MessageStoreCltDefines.SMTPEncryptionModes.Disabled;
                        settings.ExternalMailserverSMTPPassword = param.SMTPPassword;
                        settings.ExternalMailserverSMTPUsername = param.SMTPUserName;
                    }

                    settings.InternalMailserverSenderEmail = param.SenderId;

                    settings.MeetingSenderEmail = param.MeetingSenderEmail;
                    settings.MeetingSenderDisplayName = param.MeetingSenderDisplayName;

                    FieldInfo[] fieldInfos = null;
                    // Each public static field of ExtendedProperties is expected to hold a
                    // Tuple<string, string> whose Item1 is the setting name and whose Item2 is its
                    // description. Any other value type makes the cast below throw.
                    if ((fieldInfos = typeof(MessageStoreSrvDefines.MessageStore.ExtendedProperties).GetFields(
                        BindingFlags.Static | BindingFlags.Public | BindingFlags.GetField)) != null
                        && fieldInfos.Length > 0)
                    {
                        // The table was filled by InitializeParameter. Column 4 holds the setting
                        // name and column 5 holds its value as text.
                        DataTable dt = param.ExtendedSettings.Tables["ExtendedSettings"];
                        dt.AcceptChanges();

                        foreach (FieldInfo fi in fieldInfos)
                        {
                            System.Tuple<string, string> property = (System.Tuple<string, string>)fi.GetValue(null);

                            // find corresponding property
                            DataRow[] rows = null;
                            // The filter compares column 4 with the tuple's Item1. Only the first
                            // matching row is used, and fields with no row are skipped.
                            if ((rows = dt.Select(dt.Columns[4].ColumnName + " = '" + property.Item1 + "'")).Length > 0)
                            {
                                PropertyInfo pi = null;
                                // The target property name is the field name with its first 16
                                // characters removed. Fields without a matching public settable
                                // instance property are skipped.
                                if ((pi = typeof(MessageStoreSettings).GetProperty(fi.Name.Substring(16),
                                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.SetProperty)) != null)
                                {
                                    try
                                    {
                                        // A null cell is converted as an empty string. If the
                                        // conversion or the set throws, the error is ignored and
                                        // that property keeps its previous value.
                                        pi.SetValue(settings, ((string)rows[0][5] ?? string.Empty).Convert(pi.PropertyType));
                                    }
                                    catch { }
                                }
                            }
                        }
                    }

                    // Assigning the settings back to the manager is the step that stores them.
                    smMan.MessageStoreSettings = settings;

                    // The sender fields are copied back from the manager, so the returned
                    // parameter shows the values the manager now holds.
                    param.SenderId = smMan.MessageStoreSettings.InternalMailserverSenderEmail;
                    param.MeetingSenderEmail = smMan.MessageStoreSettings.MeetingSenderEmail;
                    param.MeetingSenderDisplayName = smMan.MessageStoreSettings.MeetingSenderDisplayName;

                    // The services are told to reload only after the settings have been stored, so
                    // they pick up the new values.
                    if (msClt != null)
                    {
                        msClt.UpdateMailServerSettings();
                        msClt.UpdateMailServerRelaySettings();
                    }
                }

                // This runs after the save block, so a test mail requested together with changes
                // is sent once the new settings are in place.
                if (msClt != null && param.TestEmail_Send)
                {
                    msClt.SendTestEMail(param.TestEmail_EmailAddress);
                }

                return new ATVisualActionResultOk(param);
            }
            catch (Exception e)
            {
                // Any exception in Execute ends here. It is logged, and only its message is passed
                // back in the error result.
                Atlas.Config.LogConfig.Generic.LOG_ERROR("ActionEMailGatewaySettings.Execute", e);
                return new ATVisualActionResultError(new ATVisualParamObjectError(e.Message));
            }
        }

        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            return new ATVisualActionInfo(ActionID, DisplayName);
        }

        private List<DictionaryEntry> GetExternalMessageStoreList()
        {
            // The keys "Exchange", "Other" and "Internet" are the values offered for
            // ExternalMailServerType, each paired with a localized label.
            return new List<DictionaryEntry>(new DictionaryEntry[] {
                    new DictionaryEntry("Exchange", ResX.Ids_UMSMessageStoreExchangeServer),
                    new DictionaryEntry("Other", ResX.Ids_UMSMessageStoreOther),
                    new DictionaryEntry("Internet", ResX.Ids_UMSMessageStoreInternetMailServer)
                });
        }

        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            // Passes the choice lists, the default encryption mode and the manager's default
            // sender address to the parameter object.
            var param = new CFGEMailGatewaySettings(GetExternalMessageStoreList(),
                                                    Atlas.Config.ResourceExplorer.Instance.GetSMTPEncryptionModes(),
                                                    DEFAULT_ENCRYPTIONMODE,
                                                    Base.MessageStore.MessageStoreSettingsManager.InternalMailserverSenderEmailDefault);

            // Each call registers a label for the parameter property with the given name; the
            // names must match the property names of CFGEMailGatewaySettings.
            param.SetParameterInfo(new ATVisualParameterInfo("ExternalMailServerAddress", ResX.Ids_UMSMailServerExternalMailServerAddress, false));
            param.SetParameterInfo(new ATVisualParameterInfo("ExternalMailServerPort", ResX.Ids_UMSMailServerExternalMailServerPort, false));

            param.SetParameterInfo(new ATVisualParameterInfo("ExternalMailServerType", ResX.Ids_ExternalMessageStore, false));
            param.SetParameterInfo(new ATVisualParameterInfo("IMAPPort", ResX.Ids_UMSMailServerIMAPPort, false));
            param.SetParameterInfo(new ATVisualParameterInfo("SMTPEncryptionMode", ResX.Ids_UMSMailServerSMTPEncryptionMode, false));
            param.SetParameterInfo(new ATVisualParameterInfo("SMTPUserName", ResX.Ids_UMSMailServerSMTPUsername, false));
            param.SetParameterInfo(new ATVisualParameterInfo("SMTPPassword", ResX.Ids_UMSMailServerSMTPPassword, false));
            param.SetParameterInfo(new ATVisualParameterInfo("SMTPPort", ResX.Ids_UMSMailServerSMTPPort, true));
            param.SetParameterInfo(new ATVisualParameterInfo("TestEmail_EmailAddress", ResX.Ids_EMailGateway_TestEMailAddress, false));
            param.SetParameterInfo(new ATVisualParameterInfo("TestEmail_Send", string.Empty, false));
            param.SetParameterInfo(new ATVisualParameterInfo("UseExternalMailServer", ResX.Ids_UMSMailServerUseExternalMailServer, true));
            param.SetParameterInfo(new ATVisualParameterInfo("UseIntegratedMailServer", ResX.Ids_UMSMailServerUseIntegratedMailServer, true));
            param.SetParameterInfo(new ATVisualParameterInfo("UsesSMTPAuthentication", ResX.Ids_UMSMailServerUsesSMTPAuthentication, true));
            param.SetParameterInfo(new ATVisualParameterInfo("UsesSMTPEncryption", ResX.Ids_UMSMailServerUsesSMTPEncryption, true));

            param.SetParameterInfo(new ATVisualParameterInfo("MeetingSenderEmail", ResX.Ids_UMSMailServerMeetingSenderEmail, false));
            param.SetParameterInfo(new ATVisualParameterInfo("MeetingSenderDisplayName", ResX.Ids_UMSMailServerMeetingSenderDisplayName, false));

            // Only the label of SenderId depends on the installed product; the stored value is the
            // same either way.
            if (new ATProductInfoFromRegistry().GetInstalledProduct() == ATProductCALBEREL.CALBEREL)
            {
                param.SetParameterInfo(new ATVisualParameterInfo("SenderId", ResX.Ids_UMSMailServerSenderIdEs, false));
            }
            else
            {
                param.SetParameterInfo(new ATVisualParameterInfo("SenderId", ResX.Ids_UMSMailServerSenderId, false));
            }

            // The stored values are filled in first, and the change listener is attached only
            // afterwards.
            InitializeParameter(param);
            param.AddChangeListener();

            return param;
        }

        private void InitializeParameter(CFGEMailGatewaySettings param)
        {
            var smMan = Base.MessageStore.MessageStoreSettingsManager;

            param.ExternalMailServerAddress = smMan.MessageStoreSettings.ExternalMailserver;
            // A stored port of 0 is shown as an empty field, matching how Execute saves an empty
            // field.
            if (smMan.MessageStoreSettings.ExternalMailserverPortSmtp.Equals(0))
            {
                param.ExternalMailServerPort = string.Empty;
            }
            else
            {
                param.ExternalMailServerPort = smMan.MessageStoreSettings.ExternalMailserverPortSmtp.ToString();
            }
            param.ExternalMailServerType = smMan.MessageStoreSettings.ExternalMailserverType;
            // A stored Disabled mode is replaced by the default mode, so the list still has a
            // selection while the encryption checkbox is unchecked.
            param.SMTPEncryptionMode =
                smMan.MessageStoreSettings.ExternalMailserverSMTPEncryptionMode == MessageStoreCltDefines.SMTPEncryptionModes.Disabled ?
                    DEFAULT_ENCRYPTIONMODE : smMan.MessageStoreSettings.ExternalMailserverSMTPEncryptionMode;
            param.SMTPPassword = smMan.MessageStoreSettings.ExternalMailserverSMTPPassword;
            param.SMTPUserName = smMan.MessageStoreSettings.ExternalMailserverSMTPUsername;
            param.UseExternalMailServer = smMan.MessageStoreSettings.CheckExternalMailserver;
            param.UsesSMTPAuthentication = smMan.MessageStoreSettings.CheckExternalMailserverSMTPAuthenticate;
            param.UsesSMTPEncryption = smMan.MessageStoreSettings.ExternalMailserverSMTPEncryptionMode != MessageStoreCltDefines.SMTPEncryptionModes.Disabled;
            param.SenderId = smMan.MessageStoreSettings.InternalMailserverSenderEmail;
            param.MeetingSenderEmail = smMan.MessageStoreSettings.MeetingSenderEmail;
            param.MeetingSenderDisplayName = smMan.MessageStoreSettings.MeetingSenderDisplayName;
            // Each call starts from a fresh default extended-settings object, so rows are never
            // carried over from an earlier parameter.
            param.ExtendedSettings = ATExtendedSettingsFactory.CreateDefaultExtendedSettings(null);

            FieldInfo[] fieldInfos = null;
            if ((fieldInfos = typeof(MessageStoreSrvDefines.MessageStore.ExtendedProperties).GetFields(
                BindingFlags.Static | BindingFlags.Public | BindingFlags.GetField)) != null
                && fieldInfos.Length > 0)
            {
                DataTable dt = param.ExtendedSettings.Tables["ExtendedSettings"];
                DataTable dtInfo = param.ExtendedSettings.Tables["ExtendedSettingsInfo"];
                foreach (FieldInfo fi in fieldInfos)
                {
                    System.Tuple<string, string> property = (System.Tuple<string, string>)fi.GetValue(null);
                    PropertyInfo pi = null;
                    // Uses the same name mapping as Execute: the field name minus its first 16
                    // characters, here looked up as a readable property.
                    if ((pi = typeof(MessageStoreSettings).GetProperty(fi.Name.Substring(16), BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty)) != null)
                    {
                        object value = pi.GetValue(smMan.MessageStoreSettings);

                        DataRow dr = dt.NewRow();
                        // Each row gets a new ObjectID and the empty ParentID, so the rows sit at
                        // the top level of the table.
                        dr["Selected"] = false;
                        dr["ObjectID"] = ATGuid.NewGuid().ToString();
                        dr["ParentID"] = ATGuid.EmptyGuid().ToString();
                        dr["ObjectType"] = "ExtendedParameter";
                        dr[4] = property.Item1;
                        // Booleans are written as "1" or "0" and other types go through
                        // Convert.ToString. For example, true becomes "1" and an int value of 30
                        // becomes "30". Execute converts the text in this column back to the
                        // property type.
                        dr[5] = pi.PropertyType.Equals(typeof(bool)) ? ((bool)value == true ? "1" : "0") : Convert.ToString(pi.GetValue(smMan.MessageStoreSettings));

                        dt.Rows.Add(dr);

                        // The info table gets a matching row, holding the tuple's name and
                        // description, for each setting added above.
                        DataRow drInfo = dtInfo.NewRow();
                        drInfo["Name"] = property.Item1;
                        drInfo["Description"] = property.Item2;

                        dtInfo.Rows.Add(drInfo);
                    }
                }
            }
        }
        private void SetExternalPort(CFGEMailGatewaySettings a_param)
        {
            try
            {
                DataRow row = null;
                foreach (DataRow r in a_param.ExtendedSettings.Tables["ExtendedSettings"].Rows)
                {
                    if (r[4].ToString() == NAME_EXTERNALPORT) { row = r; }
                }

                if (row != null) 
                {
                    int port;
                    if (int.TryParse(row[5].ToString(), out port))
                    {
                        a_param.ExternalMailServerPort = row[5].ToString();
                    }
                    else
                    {
                        a_param.ExternalMailServerPort = EXTERNALPORT;
                    }
                    a_param.ExtendedSettings.Tables["ExtendedSettings"].Rows.Remove(row); 
                }

                row = null;
                foreach (DataRow r in a_param.ExtendedSettings.Tables["ExtendedSettingsInfo"].Rows)
                {
                    if (r[4].ToString() == NAME_EXTERNALPORT) { row = r; }
                }

                if (row != null) { a_param.ExtendedSettings.Tables["ExtendedSettingsInfo"].Rows.Remove(row); }
            }
            catch (Exception)
            {
                a_param.ExternalMailServerPort = EXTERNALPORT;
            }
        }
    }
}
