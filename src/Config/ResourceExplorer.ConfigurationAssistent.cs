/*
 * Applies the settings gathered by a setup wizard to the server, one step after another: licence
 * package, e-mail gateway, dialing parameters, PBX, UMS ISDN gateway, UMS service restart, branch,
 * XMPP domain and an AD connector. Most steps sit in their own try/catch, so a failure is logged
 * and the later steps still run. Two values carry over between steps: the default dial parameter
 * object found in the dialing step is linked to the new PBX, and the id of the new branch is given
 * to the AD connector. The file also holds the admin gate that guards these public entry points,
 * the two language setters, and the filter and resource builders for the administrator list and
 * administrator log containers.
 */
using System; 
using System.Collections; 
using System.Collections.Generic; 
using CALBEREL.Atlas; 
using CALBEREL.Atlas.Data; 
using CALBEREL.Atlas.Visualization; 
using CALBEREL.Atlas.Loader; 
using CALBEREL.Atlas.UMS;
using CALBEREL.Atlas.Visualization.Config;
using CALBEREL.Atlas.Visualization.Config.License;
using CALBEREL.Atlas.Visualization.Config.Server;
using CALBEREL.Atlas.Visualization.Wcf.Contracts.Config; 
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Telephony.Config;
using CALBEREL.Atlas.Visualization.Config.Telephony;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.User.Language;
using CALBEREL.Atlas.DirectoryConnector;
using CALBEREL.Atlas.Visualization.Config.Administrator;
using VisSettings = CALBEREL.Atlas.Visualization.Config;
using CALBEREL.Atlas.Visualization.Config.Connector;
using CALBEREL.Atlas.Visualization.Config.Branch;
using ServerSettings = CALBEREL.Atlas.Visualization.Config.Server;
using CALBEREL.Atlas.Telephony;
using CALBEREL.Atlas.User;
using System.Net.Mail;
 
namespace CALBEREL.Atlas.Config 
{
	public partial class ResourceExplorer : ICFGResourceExplorer, ICFGResourceExplorerContract, CALBEREL.Atlas.Visualization.Wcf.Contracts.IATVisualResourceExplorerContract 
	{		
		/// <summary>
		/// Only the admin check and the missing country code escape as exceptions here; each later
		/// step that has its own catch logs its failure and moves on.
		/// </summary>
		public void SetConfigurationAssistentDatas(CFGWizardSetupSession cfgWizardSetupSession)
		{			
			// Runs before anything is written, so a non-admin caller changes nothing. The language
			// setters called below run the same check again.
			this.CheckAdmin();				
						
			// Later steps read CountryCode.Value without checking it, in the dialing, mobile
			// dialing and UMS gateway sections. This check at the top is what keeps those reads
			// from failing.
			if (cfgWizardSetupSession.BranchSettings.CountryCode == null)
			{
				throw new Exception(ResX.Ids_DialParamCountryCodeMissing);
			}

			// Stores the value 1 under this key through ATDataServices.SetVersion before any
			// setting is applied, so it is recorded even if every later step fails.
			ATDataServices.SetVersion("ConfigModule.ServerConfigAssistentStarted", 1);

			// The three feature flags are read once and reused. Fax or voicemail controls the
			// gateway step, any of the three controls the service restart, and voicemail alone
			// controls the default announcements.
			bool hasFeatureUMSFax = ATInstallation.HasFeature(ATInstallationFeatures.FeatureUMSFax);
			bool hasFeatureUMSSMS = ATInstallation.HasFeature(ATInstallationFeatures.FeatureUMSSMS);
			bool hasFeatureUMSVoicemail = ATInstallation.HasFeature(ATInstallationFeatures.FeatureUMSVoicemail);

			if (hasFeatureUMSVoicemail)
			{
				// This call is outside any try block in this method. An exception from it leaves
				// the method before the language, licence and all later steps run.
				this.CreateDefaultAnnouncements(cfgWizardSetupSession.ServerSettings.AnnouncementLanguage);
			}

			this.SetUserLanguage(cfgWizardSetupSession.ServerSettings.AdminLanguage);
			// An Essentials product skips the default user language, the mobile dial parameter,
			// the UMS restart and the branch. With no branch, configGroupId stays empty and the AD
			// connector is never assigned or run.
			if (!this.m_isEssentialsProduct)
			{
				this.SetUserDefaultLanguage(cfgWizardSetupSession.ServerSettings.UserLanguage);
			}

			try
			{
				// A null or zero-length licence file skips the licence step silently rather than
				// logging anything.
				if ((cfgWizardSetupSession.ServerSettings.LicenseFileBytes != null) && (cfgWizardSetupSession.ServerSettings.LicenseFileBytes.Length != 0))
				{
					IATVisualActionManager licenseActionManager = ATLoaderServices.GetObject("ConfigModule", "ActionManager.License") as IATVisualActionManager;

					// Every action call in this method passes the empty GUID string as both of its
					// first two arguments.
					CFGLicensePackageParm licenseParameter = licenseActionManager.GetActionParameter(ATGuid.EmptyGuid().ToString(), ATGuid.EmptyGuid().ToString(), "Action.License.AddPackage") as VisSettings.License.CFGLicensePackageParm;
					licenseParameter.LicenseFileName = cfgWizardSetupSession.ServerSettings.LicenseFileName;

					using (System.IO.MemoryStream sa = new System.IO.MemoryStream(cfgWizardSetupSession.ServerSettings.LicenseFileBytes))
					{
						System.IO.BinaryReader reader = new System.IO.BinaryReader(sa);
						// BinaryReader decodes with its default UTF-8 encoding. Each char takes at
						// least one byte, so asking for as many chars as there are bytes reads the
						// whole buffer. Example: 10 bytes holding 8 chars returns all 8 chars,
						// because ReadChars stops at the end of the stream.
						licenseParameter.LicenseXml = new string(reader.ReadChars(cfgWizardSetupSession.ServerSettings.LicenseFileBytes.Length));
					}

					licenseActionManager.ExecuteAction(ATGuid.EmptyGuid().ToString(), ATGuid.EmptyGuid().ToString(), "Licenses.Container.LicensePackage", "Action.License.AddPackage", licenseParameter);
				}
			}
			catch (Exception ex)
			{
				LogConfig.Generic.LOG_ERROR("ResourceExporter.SetConfigurationAssistentDatas.License", ex);
			}

			try
			{
				// The gateway parameter is fetched and sent only when an external server is
				// chosen. Otherwise the existing gateway settings are left as they are.
				if (cfgWizardSetupSession.EMailServerSettings.UseExternalEMailserver)
				{
					IATVisualActionManager vam = ATLoaderServices.GetObject("ConfigModule", "ActionManager.AtlasServer") as IATVisualActionManager;

					CFGEMailGatewaySettings cfgEmailGatewaySettings = vam.GetActionParameter(ATGuid.EmptyGuid().ToString(), ATGuid.EmptyGuid().ToString(), "AtlasServer.EMailGateway.ActionEMailGatewaySettings") as CFGEMailGatewaySettings;
					cfgEmailGatewaySettings.ExternalMailServerAddress = cfgWizardSetupSession.EMailServerSettings.ExternalEMailserver;
					cfgEmailGatewaySettings.ExternalMailServerPort = cfgWizardSetupSession.EMailServerSettings.ExternalEMailserverPort;
					cfgEmailGatewaySettings.SMTPEncryptionMode = cfgWizardSetupSession.EMailServerSettings.SMTPEncryptionMode;                    
					cfgEmailGatewaySettings.SMTPPassword = cfgWizardSetupSession.EMailServerSettings.SMTPPassword;                    
					cfgEmailGatewaySettings.SMTPUserName = cfgWizardSetupSession.EMailServerSettings.SMTPUserName;                    
					cfgEmailGatewaySettings.UseExternalMailServer = cfgWizardSetupSession.EMailServerSettings.UseExternalEMailserver;
					cfgEmailGatewaySettings.UsesSMTPAuthentication = cfgWizardSetupSession.EMailServerSettings.SMTPAuthenticate;
					cfgEmailGatewaySettings.UsesSMTPEncryption = cfgWizardSetupSession.EMailServerSettings.SMTPEncryption;                    

					vam.ExecuteAction(ATGuid.EmptyGuid().ToString(), ATGuid.EmptyGuid().ToString(), "AtlasServer.EMailGateway.ObjectType", "AtlasServer.EMailGateway.ActionEMailGatewaySettings", cfgEmailGatewaySettings);
				}
			}
			catch (Exception ex)
			{
				LogConfig.Generic.LOG_ERROR("ResourceExporter.SetConfigurationAssistentDatas.EMailGateway", ex);
			}

			// Declared outside the try so the PBX step below can read dialParamDataSerial. It
			// stays null if the query returns nothing or fails before it is assigned.
			IATTConfigManager telManager = null;
			ATTDialParamObjectSerial dialParamDataSerial = null;
			try
			{
				telManager = ConfigVisTelephonyServices.GetTelephonyConfigManager();
				IATTDialParamManager configDPManager = telManager.DialParamManager;

				try
				{
					// Only the first entry of the default-dial query is updated. Any further
					// entries are ignored.
					ArrayList dialParams = configDPManager.Query(ATTDialParamQueryParam.GetDefaultDial, "");

					if ((dialParams != null) && (dialParams.Count > 0))
					{
						dialParamDataSerial = (ATTDialParamObjectSerial)dialParams[0];

						// Area code, home number, internal length and trunk access code are
						// overwritten only when the wizard supplied them. Otherwise the stored
						// values are kept.
						if (cfgWizardSetupSession.BranchSettings.AreaCode != null)
						{
							dialParamDataSerial.AreaCode = cfgWizardSetupSession.BranchSettings.AreaCode.ToString();
						}
						dialParamDataSerial.CountryCode = cfgWizardSetupSession.BranchSettings.CountryCode.Value.ToString();
						if (cfgWizardSetupSession.BranchSettings.HomeNumber != null)
						{
							dialParamDataSerial.HomeNumber = cfgWizardSetupSession.BranchSettings.HomeNumber.ToString();
						}
						if (cfgWizardSetupSession.BranchSettings.InternalCnoLength != null)
						{
							dialParamDataSerial.InternalCnoLength = cfgWizardSetupSession.BranchSettings.InternalCnoLength.Value;
						}
						if (cfgWizardSetupSession.BranchSettings.TrkAccessCode != null)
						{
							dialParamDataSerial.TrkAccessCode = cfgWizardSetupSession.BranchSettings.TrkAccessCode.ToString();
						}

						// Modify takes the object by ref, so dialParamDataSerial refers to the
						// object as returned after the update, and the PBX step reads its Guid.
						configDPManager.Modify(ref dialParamDataSerial);
					}
				}
				catch (Exception exc)
				{
					LogConfig.Generic.LOG_ERROR("ResourceExporter.SetConfigurationAssistentDatas.DialingParam.FixNet", exc);
				}

				// The mobile dial parameter is a new record, not an update. It has no area code,
				// home number or trunk code, a fixed internal length of 4, and the branch country
				// code.
				if (!m_isEssentialsProduct && ATConfigFile.MobileControlConfigurationEnabled)
				{
					try
					{
						ATTDialParamObjectSerial dialParamDataSerial2 = configDPManager.GetNew();
						dialParamDataSerial2.AreaCode = string.Empty;
						dialParamDataSerial2.CountryCode = cfgWizardSetupSession.BranchSettings.CountryCode.Value.ToString();
						dialParamDataSerial2.InternalCnoLength = 4;
						dialParamDataSerial2.Name = ResX.Ids_DialParamMobileControlName;
						dialParamDataSerial2.HomeNumber = string.Empty;
						dialParamDataSerial2.TrkAccessCode = string.Empty;
						configDPManager.Create(ref dialParamDataSerial2);

					}
					catch (Exception exc)
					{
						LogConfig.Generic.LOG_ERROR("ResourceExporter.SetConfigurationAssistentDatas.DialingParam.Mobile", exc);
					}
				}
			}
			catch (Exception ex)
			{
				LogConfig.Generic.LOG_ERROR("ResourceExporter.SetConfigurationAssistentDatas.DialingParam", ex);
			}

			try
			{
				// A PBX type of 0 skips PBX creation entirely.
				if (!cfgWizardSetupSession.FixNetPBXSettings.PBXType.Equals(0))
				{
					IATVisualActionManager PBXContainerActionManager = ATLoaderServices.GetObject("ConfigModule", "ActionManager.TelConfig.PBXContainerFixnet") as IATVisualActionManager;
					CFGPBXParam pbxParameterFixnet = PBXContainerActionManager.GetActionParameter(ATGuid.EmptyGuid().ToString(), ATGuid.EmptyGuid().ToString(), "PBX.ActionIdNew") as CFGPBXParam;
					// With no default dial parameter, the PBX is linked to the empty GUID instead.
					if (dialParamDataSerial == null)
					{
						pbxParameterFixnet.DialParam = ATGuid.EmptyGuid();
					}
					else
					{
						pbxParameterFixnet.DialParam = dialParamDataSerial.Guid;
					}

					// The PBX is created inactive only when its type is not 3 and no host address
					// was given. Example: type 2 with host "" gives inactive; type 3 with host ""
					// gives active; any type with a host gives active.
					pbxParameterFixnet.Inactive = ((cfgWizardSetupSession.FixNetPBXSettings.PBXType.Equals(3) == false) && (cfgWizardSetupSession.FixNetPBXSettings.HostIPAddress.Equals(string.Empty) == true)) ? true : false;

					// The chained assignments copy the one wizard password, and on the next lines
					// the one user name, into each vendor-specific field.
					pbxParameterFixnet.TCPUserPwdPwd = pbxParameterFixnet.TelesC5SIPAuthenticatePwd = pbxParameterFixnet.AvayaPwd = cfgWizardSetupSession.FixNetPBXSettings.Pwd;
					pbxParameterFixnet.AvayaSwitchName = cfgWizardSetupSession.FixNetPBXSettings.SwitchName;
					pbxParameterFixnet.TCPUserPwdUser = pbxParameterFixnet.TelesC5SIPAuthenticateUser = pbxParameterFixnet.AvayaUser = cfgWizardSetupSession.FixNetPBXSettings.User;

					pbxParameterFixnet.CiscoAXLHost = cfgWizardSetupSession.FixNetPBXSettings.AXLIPAddress;
					pbxParameterFixnet.CiscoAXLPwd = cfgWizardSetupSession.FixNetPBXSettings.AXLPassword;
					pbxParameterFixnet.CiscoAXLSSL = cfgWizardSetupSession.FixNetPBXSettings.AXLSSL;
					pbxParameterFixnet.CiscoAXLUser = cfgWizardSetupSession.FixNetPBXSettings.AXLUsername;

					pbxParameterFixnet.Name = ResX.Ids_PBXDefaultNameFixNet;
					pbxParameterFixnet.PbxType = cfgWizardSetupSession.FixNetPBXSettings.PBXType;

					pbxParameterFixnet.TelesC5SIPProxySecure = cfgWizardSetupSession.FixNetPBXSettings.SIPProxySecure;

					// A type that maps to generic SIP gets the host as its SIP URI only. Every
					// other type gets the host copied into all of the vendor host fields.
					if (cfgWizardSetupSession.FixNetPBXSettings.GetPBXTypeMapping(cfgWizardSetupSession.FixNetPBXSettings.PBXType) == ATTPBXConfig.GENSIPTelephony)
					{
						pbxParameterFixnet.HostSIPURI = cfgWizardSetupSession.FixNetPBXSettings.HostIPAddress;
					}
					else
					{
						pbxParameterFixnet.AlcatelHost = pbxParameterFixnet.AvayaHost = pbxParameterFixnet.CiscoSIPProxyHost = pbxParameterFixnet.HostIPAddress = pbxParameterFixnet.TCPUserPwdHost = pbxParameterFixnet.TelesC5SIPProxyHost = cfgWizardSetupSession.FixNetPBXSettings.HostIPAddress;
					}

					// An empty port keeps the ports the parameter came with. A non-numeric port
					// makes int.Parse throw, which the outer catch logs, and no PBX is created.
					if (!(cfgWizardSetupSession.FixNetPBXSettings.Port.Equals(string.Empty)))
					{
						pbxParameterFixnet.AlcatelPort = pbxParameterFixnet.AvayaPort = pbxParameterFixnet.CiscoSIPProxyPort = pbxParameterFixnet.Port = pbxParameterFixnet.TCPUserPwdPort = pbxParameterFixnet.TelesC5SIPProxyPort = int.Parse(cfgWizardSetupSession.FixNetPBXSettings.Port);
					}

					PBXContainerActionManager.ExecuteAction(ATGuid.EmptyGuid().ToString(), ATGuid.EmptyGuid().ToString(), "PBX.Object", "PBX.ActionIdNew", pbxParameterFixnet);
				}
			}
			catch (Exception ex)
			{
				LogConfig.Generic.LOG_ERROR("ResourceExporter.SetConfigurationAssistentDatas.FixNetPBX", ex);
			}

			try
			{
				// The ISDN gateway is configured only when fax or voicemail is licensed. SMS alone
				// does not trigger it.
				if (hasFeatureUMSFax|| hasFeatureUMSVoicemail)
				{
					IUMSISDNGatewayManager umsIsdnGatewayManager = Base.UM.UMSManagerConfig.ManagerISDNGateway;
					// The current gateway settings are queried and changed in place, so fields the
					// wizard does not touch keep their stored values.
					UMSISDNGatewaySerial udsData = umsIsdnGatewayManager.Query();

					try
					{
						if (cfgWizardSetupSession.BranchSettings.AreaCode != null)
						{
							udsData.AreaCode = cfgWizardSetupSession.BranchSettings.AreaCode.Value.ToString();
						}
						udsData.CountryCode = cfgWizardSetupSession.BranchSettings.CountryCode.Value.ToString();
						if (cfgWizardSetupSession.BranchSettings.InternalCnoLengthFaxVoicemail != null)
						{
							// The DDI number size and the internal number length are set to the
							// same value. When no value is supplied, both keep their queried
							// values.
							udsData.DDINumberSize = udsData.LengthOfInternalNumbers = cfgWizardSetupSession.BranchSettings.InternalCnoLengthFaxVoicemail.Value;
						}
						// The local number size is the digit count of the home number plus the
						// internal length. Example: home number 1234 and internal length 3 give 4
						// + 3 = 7; with no home number it is 0 + 3 = 3.
						udsData.LocalAreaNumberSize = ((cfgWizardSetupSession.BranchSettings.HomeNumber == null) ? 0 : cfgWizardSetupSession.BranchSettings.HomeNumber.ToString().Length) + udsData.LengthOfInternalNumbers;
						if (cfgWizardSetupSession.BranchSettings.TrkAccessCode != null)
						{
							udsData.LongDistanceAccess = cfgWizardSetupSession.BranchSettings.TrkAccessCode.Value.ToString();
						}
						// Clearing first leaves at most one base number, the home number, after
						// this step.
						udsData.BaseNumbers.Clear();
						if (cfgWizardSetupSession.BranchSettings.HomeNumber != null)
						{
							udsData.BaseNumbers.Add(cfgWizardSetupSession.BranchSettings.HomeNumber.Value.ToString());
						}

						string xml = string.Empty;
						// The xml argument starts empty and is passed by ref to Modify; this
						// method does not read it afterwards.
						umsIsdnGatewayManager.Modify(udsData, ref xml);
					}
					catch (Exception ex)
					{
						LogConfig.Generic.LOG_ERROR("ResourceExplorer.SetConfigurationAssistentDatas.UMSGateway.Modify", ex);
					}                    
				}
			}
			catch (Exception ex)
			{
				LogConfig.Generic.LOG_ERROR("ResourceExplorer.SetConfigurationAssistentDatas.UMSGateway", ex);
			}

			if (!this.m_isEssentialsProduct)
			{
				try
				{
					if (hasFeatureUMSFax || hasFeatureUMSSMS || hasFeatureUMSVoicemail)
					{
						IUMSServicesManager umsServicesManager = Base.UM.UMSManagerConfig.ManagerServices;
						// The restart runs after the gateway change, so the services restart with
						// the updated settings.
						umsServicesManager.RestartAsync(0);
					}
				}
				catch (Exception ex)
				{
					LogConfig.Generic.LOG_ERROR("ResourceExplorer.SetConfigurationAssistentDatas.UMSServices", ex);
				}
			}

			// Stays empty unless the branch action returns OK. An empty value later stops the AD
			// connector from being assigned or run.
			string configGroupId = string.Empty;

			try
			{
				if (!this.m_isEssentialsProduct)
				{
					IATVisualActionManager containerActionManager = ATLoaderServices.GetObject("ConfigModule", "ActionManager.Container") as IATVisualActionManager;

					CFGBranch branchParameter = containerActionManager.GetActionParameter(ATGuid.EmptyGuid().ToString(), ATGuid.EmptyGuid().ToString(), "ContainerOrganizationRoot.ActionIdBranchNew") as CFGBranch;

					// Each wizard checkbox maps to exactly one of two template states: true gives
					// Require, and false or anything else gives Forbidden.
					branchParameter.FunctionFax = cfgWizardSetupSession.ServerSettings.UseFunctionUMSFax == true ? CALBEREL.Atlas.Template.ATTemplateFunctionTypes.Require : CALBEREL.Atlas.Template.ATTemplateFunctionTypes.Forbidden;
					branchParameter.FunctionSms = cfgWizardSetupSession.ServerSettings.UseFunctionUMSTextMessaging == true ? CALBEREL.Atlas.Template.ATTemplateFunctionTypes.Require : CALBEREL.Atlas.Template.ATTemplateFunctionTypes.Forbidden;
					branchParameter.FunctionTelephony = cfgWizardSetupSession.ServerSettings.UseFunctionCTI == true ? CALBEREL.Atlas.Template.ATTemplateFunctionTypes.Require : CALBEREL.Atlas.Template.ATTemplateFunctionTypes.Forbidden;
					branchParameter.FunctionVoicemail = cfgWizardSetupSession.ServerSettings.UseFunctionUMSVoicemail == true ? CALBEREL.Atlas.Template.ATTemplateFunctionTypes.Require : CALBEREL.Atlas.Template.ATTemplateFunctionTypes.Forbidden;
					branchParameter.Name = cfgWizardSetupSession.BranchSettings.BranchName;

					IATVisualActionResult branchResult = containerActionManager.ExecuteAction(ATGuid.EmptyGuid().ToString(), ATGuid.EmptyGuid().ToString(), "ActionManager.Container", "ContainerOrganizationRoot.ActionIdBranchNew", branchParameter);

					if (branchResult.Result == ATVisualServices.EnActionResult.OK)
					{
						// The id is taken from the returned parameter, not from the one sent, so
						// it is the value produced by the action.
						configGroupId = ((CFGBranch)branchResult.Param).Id;
					}
				}
			}
			catch (Exception ex)
			{
				LogConfig.Generic.LOG_ERROR("ResourceExporter.SetConfigurationAssistentDatas.Branch", ex);
			}

			try
			{
				// Reads the general settings, replaces only the XMPP domain and writes them back.
				// Every other setting is written back unchanged.
				ATGeneralSettingsSerial atGeneralSettingsSerial = ATGeneralSettingsManager.Instance.GetSettings(false);
				atGeneralSettingsSerial.XmppDomain = cfgWizardSetupSession.ADSettings.XmppDomain;
				ATGeneralSettingsManager.Instance.SetSettings(atGeneralSettingsSerial, false);
			}
			catch (Exception ex)
			{
				LogConfig.Generic.LOG_ERROR("ResourceExporter.SetConfigurationAssistentDatas.XmppDomain", ex);
			}

			// Either AD choice inserts a default connector config. Only the "now" choice also runs
			// it once.
			if ((cfgWizardSetupSession.ADSettings.CreateUsersFromActiveDirectoryLater == true) || (cfgWizardSetupSession.ADSettings.CreateUsersFromActiveDirectoryNow == true))
			{
				IConnectorService connectorService = null;
				try
				{
					if ((connectorService = Base.Connector.ConnectorService) != null)
					{
						ATGuid connectorConfigGuid;
						// An empty GUID means no connector config was inserted, and nothing
						// further is done.
						if ((connectorConfigGuid = connectorService.InsertDefaultConnectorConfig("AD")) != ATGuid.EmptyGuid())
						{
							// Without a branch id the inserted connector config is left without a
							// destination group and is not run.
							if (string.IsNullOrEmpty(configGroupId) == false)
							{
								CFGConnectorParam adParameter = CALBEREL.Atlas.Visualization.Config.Connector.ConnectorService.CreateConnectorParam(connectorConfigGuid);
								adParameter.Destination.ConfigGroupGuid = configGroupId;
								VisSettings.Connector.ConnectorService.Update(adParameter);
								if (cfgWizardSetupSession.ADSettings.CreateUsersFromActiveDirectoryNow == true)
								{
									connectorService.RunOnce(connectorConfigGuid, false);
								}
							}
						}
					}
				}
				catch (Exception ex)
				{
					LogConfig.Generic.LOG_ERROR("ResourceExporter.SetConfigurationAssistentDatas.ADConnector", ex);
				}
			}
		}

		/// <summary>
		/// Sets the default language only when GetUserDefaultLanguage returns an empty string, so
		/// an existing default is never replaced. Errors are logged, not thrown.
		/// </summary>
		public void SetUserDefaultLanguage(string a_language)
		{
			this.CheckAdmin();
			try
			{
				IATUserLanguageManager userLanguageManager = null;
				if ((userLanguageManager = Base.User.UserLanguageManager) != null)
				{
					string defaultLanguage = this.GetUserDefaultLanguage();
					if (defaultLanguage.Length == 0)
					{
						userLanguageManager.SetDefaultLanguage(a_language);
					}
				}
			}
			catch (Exception ex)
			{
				LogConfig.Generic.LOG_ERROR("ResourceExplorer.SetUserDefaultLanguage", ex);
			}
		}

		/// <summary>
		/// Changes the language of the calling identity, that is, the user who is running the
		/// wizard. Errors are logged, not thrown.
		/// </summary>
		public void SetUserLanguage(string a_language)
		{
			this.CheckAdmin();

			try
			{
				IATUserLanguageManager userLanguageManager = null;
				if ((userLanguageManager = Base.User.UserLanguageManager) != null)
				{
					userLanguageManager.ChangeUserLanguage(ATAuthenticationServices.ClientIdentity.UserGuid, a_language);
				}
			}
			catch (Exception ex)
			{
				LogConfig.Generic.LOG_ERROR("ResourceExplorer.SetUserLanguage", ex);
			}
		}

		/// <summary>
		/// The shared gate for the public methods in this file. A failed check is first written to
		/// the visual action log with the caller's name and GUID, then raised as
		/// UnauthorizedAccessException.
		/// </summary>
		private void CheckAdmin()
		{
			if (Base.Administrator.IsAdmin(ATAuthenticationServices.ClientIdentity.UserGuid, ATAuthenticationServices.ClientIdentity.Fullname, true) == false)
			{
				CALBEREL.Atlas.Visualization.ATVisualActionLogging.Log(
					"AuthorizationLevelInappropriate",
					"System",
					ResX.Ids_Log_ResourceAuthorizationLevel_Inappropriate,
					ResX.Ids_Log_Container,
					ResX.Ids_Log_ResourceAuthorizationLevel_Inappropriate_Details(ATAuthenticationServices.ClientIdentity.Fullname, ATAuthenticationServices.ClientIdentity.UserGuid),
					true);

				throw new UnauthorizedAccessException(ResX.Ids_Log_ResourceAuthorizationLevel_Inappropriate);
			}
		}

		#region Administrator
		/// <summary>
		/// Builds a filter with a single full-text element that supports only string-contains,
		/// keyed and named with the same string. That string must match the case in the resource
		/// builder below.
		/// </summary>
		private IATVisualFilter CreateAdministratorContainerFilter()
		{
			Dictionary<string, IATVisualFilterElement> filterElements = new Dictionary<string, IATVisualFilterElement>();
			filterElements.Add("Filter.Administrators.Fulltext", ATVisualFilterFactory.CreateFilterElement("Filter.Administrators.Fulltext", "Filter.Administrators.Fulltext", new List<ATVisualFilterService.Operators>(new ATVisualFilterService.Operators[] { ATVisualFilterService.Operators.StringContains }), ATVisualFilterFactory.FilterElementType.Text));
			return ATVisualFilterFactory.CreateFilter("Administrator.Container", filterElements);
		}

		/// <summary>
		/// Reads the full-text value from the filter, then lists every administrator whose account
		/// name, first name or last name passes the search. Each match becomes a resource whose id
		/// is the administrator's object GUID.
		/// </summary>
		private ATVisualTransportContainer CreateAdministratorContainerResources(string parentID, IATVisualFilter filter)
		{
			ATVisualResourceCollection vres = new ATVisualResourceCollection();

			string filterFulltext = null;

			if (filter != null)
			{
				IATVisualFilterElement[] elems = filter.GetFilterElements();

				if (elems != null && elems.Length != 0)
				{
					foreach (IATVisualFilterElement elem in elems)
					{
						if (elem.FilterValue != null)
						{
							// Values are trimmed, and blank ones are skipped. If several elements
							// carry the full-text name, the last non-blank one wins.
							string filterValue = Convert.ToString(elem.FilterValue).Trim();

							if (filterValue != "")
							{
								string memberName = elem.MemberName;
								switch (memberName)
								{
									case "Filter.Administrators.Fulltext":
										filterFulltext = filterValue;
										break;
								}
							}
						}
					}
				}
			}

			IATAdministratorManager adminManager = null;
			// With no administrator manager, the returned container is empty.
			if ((adminManager = Base.Administrator.AdministratorManager) != null)
			{
				List<ATAdministrator> adminlist = adminManager.AdminQueryAll();
				ATSearchString filter_fulltext = new ATSearchString(filterFulltext);

				foreach (ATAdministrator admin in adminlist)
				{
					if (filter_fulltext.Check(new string[] { admin.AccountName, admin.FirstName, admin.LastName }, null))
					{
						string grp = admin.ObjectGuid.ToString();

						// The display name is "Last, First", or just the last name when the first
						// name is blank. Example: Doe and John give "Doe, John"; Doe and " " give
						// "Doe".
						ATVisualResource resource = new ATVisualResource(
							(admin.LastName + (string.IsNullOrWhiteSpace(admin.FirstName) ? string.Empty : ", " + admin.FirstName)).Trim(),
							admin.Description,
							parentID,
							grp,
							"Administrator",
							ActionManagerAdministrator.Instance,
							null);

						// The seventh argument is true only when the object GUID string equals the
						// fixed GUID literal. The last argument tests the SuperAdmin bit of
						// AdminRole, so it stays true when other role flags are set alongside it.
						resource.ObjectData = new CFGAdministrator(
							grp,
							admin.AccountName,
							admin.Description,
							admin.EMail,
							admin.FirstName,
							admin.LastName,
							(admin.ObjectGuid.ToString().Equals("00000000-0000-0000-0000-000000000004")),
							admin.Locked,
							((admin.AdminRole & AdminRoles.SuperAdmin) == AdminRoles.SuperAdmin));
						vres.Add(resource);
					}
				}
			}
			return new ATVisualTransportContainer(vres);
		}
		#endregion

		#region AdminLog
		/// <summary>
		/// Same shape as the administrator filter, but with its own element key and container name,
		/// so the two filters keep their full-text values apart.
		/// </summary>
		private IATVisualFilter CreateAdministratorLogContainerFilter()
		{
			Dictionary<string, IATVisualFilterElement> filterElements = new Dictionary<string, IATVisualFilterElement>();
			filterElements.Add("Filter.Administrators.Log.Fulltext", ATVisualFilterFactory.CreateFilterElement("Filter.Administrators.Log.Fulltext", "Filter.Administrators.Log.Fulltext", new List<ATVisualFilterService.Operators>(new ATVisualFilterService.Operators[] { ATVisualFilterService.Operators.StringContains }), ATVisualFilterFactory.FilterElementType.Text));
			return ATVisualFilterFactory.CreateFilter("Administrator.Log.Container", filterElements);
		}
		#endregion
	}
}
