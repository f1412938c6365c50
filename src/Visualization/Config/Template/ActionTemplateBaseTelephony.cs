/*
 * Loads and saves the general telephony settings behind a template editor. GetParameter picks
 * blank settings for the templates root node or the stored settings for a template guid, gathers
 * TURN servers, the template's config group and client config and the conference-capable
 * FreeSwitch gateways, and wraps them in a CFGTemplateTelephony. Conferencing is offered only when
 * the telephony feature, the conferencing service, FreeSwitch conferencing and the conference
 * permission are all enabled. InitParamFromSettings fills that parameter and its UI field info,
 * and InitSettingsFromParam copies edits back for derived actions to save. Dial-in overrides are a
 * JSON string in settings but a dictionary in the parameter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

using CALBEREL.Atlas.ClientConfig;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Settings;
using CALBEREL.Atlas.StunTurn;
using CALBEREL.Atlas.Telephony.Config;
using CALBEREL.Atlas.Visualization;

namespace CALBEREL.Atlas.Visualization.Config.Template
{
	/// <summary>
	/// Base visualization action for the CFGTemplateTelephony parameter object.
	/// Also contains the methods and properties which are shared by all Telephony specific actions.
	/// </summary>
	internal abstract class ActionTemplateBaseTelephony : ATVisualAction
	{
		#region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		internal ActionTemplateBaseTelephony()
		{
		}
		#endregion

		#region ConferencingSIPGateways Property
		/// <summary>
		/// Returns all FreeSwitch gateways which are permitted for conferencing, ordered by name.
		/// </summary>
		private List<ATVisualListItem> ConferencingSIPGateways
		{
			// Nothing is cached: each read creates a new config manager and queries the PBX store
			// again.
			get
			{
				List<ATVisualListItem> conferencingSIPGatewaysTemplate = new List<ATVisualListItem>();

				IATTConfigManager configManager = new ATTConfigManager(true);

				IATTPBXManager pbxManager = null;
				// Without a PBX manager the getter returns an empty list.
				if ((pbxManager = configManager.PBXManager) != null)
				{
					// The FreeSwitch object code is cast to its integer value and passed as a
					// string, which is the form the query takes.
					ArrayList objectSerials = pbxManager.Query(ATTPBXQueryParam.Code, Convert.ToString((int)ATTConfigObjectCode.PBX_FreeSwitch));
					if (objectSerials != null && objectSerials.Count > 0)
					{
						List<ATTPBXObjectSerial> conferencingSIPGateways = new List<ATTPBXObjectSerial>();
						// The untyped ArrayList is copied into a typed list so it can be sorted by
						// Name with LINQ; each element is cast to ATTPBXObjectSerial here.
						foreach (ATTPBXObjectSerial objectSerial in objectSerials)
						{
							conferencingSIPGateways.Add(objectSerial);
						}

						foreach (ATTPBXObjectSerial conferencingSIPGateway in conferencingSIPGateways.OrderBy(s => s.Name))
						{
							// Every gateway wrapper is detached after use, whether or not it was
							// added to the result.
							ATTConfigPBX.FreeSwitchGateway fsGateway = new ATTConfigPBX.FreeSwitchGateway(conferencingSIPGateway);

							// Only add this PBX/Gateway if it is enabled for conferencing
							if (fsGateway.IsConferencePermitted)
							{
								// Each item carries the gateway guid and name, plus a
								// DialInEntries property: a JSON array of dial-in entries sorted
								// by language display name, each with the two-letter ISO code,
								// display name and formatted number.
								conferencingSIPGatewaysTemplate.Add(new ATVisualListItem(fsGateway.Guid, fsGateway.Name, false)
								{
									Properties = new Dictionary<string, string> { 
										{ 
											"DialInEntries", 
											JsonConvert.SerializeObject((from d in fsGateway.ConferenceDialInEntries.OrderBy(d => d.Language.DisplayName)
																		 select new CFGTemplateTelephony_DialInEntry(d.Language.TwoLetterISOLanguageName, d.Language.DisplayName, d.Pretty)).ToList()
											)
										} 
									}
								});
							}

							// Detach the gateway
							fsGateway.Detach();
						}
					}
				}

				// Empty when there is no PBX manager, no FreeSwitch objects or no gateway
				// permitted for conferencing.
				return conferencingSIPGatewaysTemplate;
			}
		}
		#endregion
		
		#region ATVisualAction - Methods
		/// <summary>
		/// Returns the action parameter object, which will be shown for this action to edit in the UI.
		/// </summary>
		/// <param name="a_containerID">Container id, can be empty if this action does not need a container.</param>
		/// <param name="a_objectID">Object id, can be empty if this action does not need an object.</param>
		/// <returns>Action parameter object or null.</returns>
		public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
		{
			// Any failure in the block below, including an object id that cannot be parsed into an
			// ATGuid, is turned into an error parameter instead of an exception.
			try
			{
				// Get available turn server
				List<ATVisualListItem> turnServer = ATStunTurnSettingsManager.Instance.GetSettings(ATStunTurnType.TURN, false).Select(x => new ATVisualListItem(x.Item1.Guid, x.Item1.Name, false)).ToList();

				// Get settings
				ATTSettingsGeneral settings;
				// The templates root node has no stored settings, so an unsaved settings object
				// with an empty guid stands in for it.
				if (a_objectID.Equals(CFGDefines.Templates.NodeID))
				{
					settings = new ATTSettingsGeneral(ATGuid.EmptyGuid());
				}
				else
				{
					// Any other object id is taken as the guid of a stored template and its
					// telephony settings are queried by it.
					settings = ATUserSettingsManager.Instance.Query<ATTSettingsGeneral>(new ATGuid(a_objectID));
				}

				// Get template container
				ATConfigGroup configGroup = Atlas.Config.Base.Branch.BranchManager.ConfigGroupQueryByTemplate(new ATGuid(a_objectID));

				// Client config settings.
				ClientConfigSettings clientSettings = ATUserSettingsManager.Instance.Query<ClientConfigSettings>(configGroup.GuidClient);

				// Init parameter
				CFGTemplateTelephony param = new CFGTemplateTelephony(ATInstallation.HasFeature(ATInstallationFeatures.Telephony) && Atlas.Config.Base.Telephony.ConferencingServiceEnabled && Atlas.Config.Base.Telephony.ConferencingFreeswitchEnabled && Atlas.Config.Base.Telephony.ConferencingConferencePermitted, ConferencingSIPGateways, turnServer, clientSettings.Mobile.Available, configGroup.GuidClient);

				// Init parameter from settings
				InitParamFromSettings(param, settings);
				// Change tracking is attached only for real templates, and only after
				// InitParamFromSettings has assigned every field.
				if (!a_objectID.Equals(CFGDefines.Templates.NodeID))
				{
					param.AddChangeListener();
				}
				return param;
			}
			catch (Exception ex)
			{
				// Only the exception message reaches the UI; the exception itself is not logged
				// here.
				return new ATVisualParamObjectError(ex.Message);
			}
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// Method to initialize the parameter object parameter container.
		/// </summary>
		/// <param name="param">Parameter object to use.</param>
		/// <param name="settings">Settings to use.</param>
		protected void InitParamFromSettings(CFGTemplateTelephony param, ATTSettingsGeneral settings)
		{
			// Init parameters from settings
			param.ConferencingDialInOverrides = string.IsNullOrEmpty(settings.ConferencingDialInOverrides) ? new Dictionary<string, string> { } : JsonConvert.DeserializeObject<Dictionary<string, string>>(settings.ConferencingDialInOverrides);
			// A missing or empty overrides string above becomes an empty dictionary, so the
			// parameter never sees an empty string.
			param.AnyDeviceAllowHomeOfficeNumber = settings.AnyDeviceAllowHomeOfficeNumber;
			param.AnyDeviceAllowMobileTelephoneNumber = settings.AnyDeviceAllowMobileTelephoneNumber;
			param.AnyDeviceAllowTelephoneNumber = settings.AnyDeviceAllowTelephoneNumber;
			param.AnyDeviceAllowUserDefinedNumber = settings.AnyDeviceAllowUserDefinedNumber;
			param.AnyDeviceEnabled = settings.AnyDeviceEnabled;
			param.ArchiveJournalInterval = settings.ArchiveJournalInterval;
			param.ConferencingEnabled = settings.ConferencingEnabled;
			param.ConferencingSIPGateway = settings.ConferencingSIPGateway;
			param.Description = settings.Description;
			// Guid is copied to the parameter but not back in InitSettingsFromParam; saved
			// settings take their guid from their constructor.
			param.Guid = settings.Guid;
			param.GuidTemplateContainer = settings.GuidTemplateContainer;
			param.Name = settings.Name;
			param.NotificationDeactivatedForInternalCalls = settings.NotificationDeactivatedForInternalCalls;
			param.NotificationDeactivatedForPickedUpCalls = settings.NotificationDeactivatedForPickedUpCalls;
			param.NotificationEMail = settings.NotificationEMail;
			param.SoftphoneEnabled = settings.SoftphoneEnabled;
			param.SoftphoneMobileEnabled = settings.SoftphoneMobileEnabled;
			// This flag comes from the configuration file, not from the stored settings.
			param.ShowSoftphoneMobileInAdminUi = ATConfigFile.MobileShowSoftphoneMobileInAdminUi;
			param.TurnServer = settings.TurnServer;
			param.TurnServerEnabled = settings.TurnServerEnabled;
			// Called after the fields are copied, with the settings guid and the Telephony key, to
			// fill the shared template fields of the parameter.
			Atlas.Config.Base.Template.InitTemplateBase(settings.Guid, @"Telephony", param);

			// Set parameter information
			bool telephonyConfigured = ATInstallation.HasFeature(ATInstallationFeatures.Telephony);
			// Without the telephony feature, the AnyDevice, conferencing and softphone fields are
			// shown disabled; archive, description, name, notification and TURN fields stay
			// normal.
			param.SetParameterInfo(new ATVisualParameterInfo(@"AnyDeviceAllowHomeOfficeNumber", ResX.Ids_TemplateTelephonyAnyDeviceAllowHomeOfficeNumber) { VisualInfo = telephonyConfigured ? ATVisualServices.EnVisualInfo.Normal : ATVisualServices.EnVisualInfo.Disabled });
			param.SetParameterInfo(new ATVisualParameterInfo(@"AnyDeviceAllowMobileTelephoneNumber", ResX.Ids_TemplateTelephonyAnyDeviceAllowMobileTelephoneNumber) { VisualInfo = telephonyConfigured ? ATVisualServices.EnVisualInfo.Normal : ATVisualServices.EnVisualInfo.Disabled });
			param.SetParameterInfo(new ATVisualParameterInfo(@"AnyDeviceAllowTelephoneNumber", ResX.Ids_TemplateTelephonyAnyDeviceAllowTelephoneNumber) { VisualInfo = telephonyConfigured ? ATVisualServices.EnVisualInfo.Normal : ATVisualServices.EnVisualInfo.Disabled });
			param.SetParameterInfo(new ATVisualParameterInfo(@"AnyDeviceAllowUserDefinedNumber", ResX.Ids_TemplateTelephonyAnyDeviceAllowUserDefinedNumber) { VisualInfo = telephonyConfigured ? ATVisualServices.EnVisualInfo.Normal : ATVisualServices.EnVisualInfo.Disabled });
			param.SetParameterInfo(new ATVisualParameterInfo(@"AnyDeviceEnabled", ResX.Ids_TemplateTelephonyAnyDeviceEnabled) { VisualInfo = telephonyConfigured ? ATVisualServices.EnVisualInfo.Normal : ATVisualServices.EnVisualInfo.Disabled });
			// The label is built by passing a newline string into the resource text.
			param.SetParameterInfo(new ATVisualParameterInfo(@"ArchiveJournalInterval", ResX.Ids_TemplateTelephonyArchiveJournalInterval("\n")));
			param.SetParameterInfo(new ATVisualParameterInfo(@"ConferencingEnabled", ResX.Ids_TemplateTelephonyConferencingEnabled) { VisualInfo = telephonyConfigured ? ATVisualServices.EnVisualInfo.Normal : ATVisualServices.EnVisualInfo.Disabled });
			param.SetParameterInfo(new ATVisualParameterInfo(@"ConferencingSIPGateway", ResX.Ids_TemplateTelephonyConferencingSIPGateway, false) { VisualInfo = telephonyConfigured ? ATVisualServices.EnVisualInfo.Normal : ATVisualServices.EnVisualInfo.Disabled });
			param.SetParameterInfo(new ATVisualParameterInfo(@"Description", ResX.Ids_Description, false));
			param.SetParameterInfo(new ATVisualParameterInfo(@"Name", ResX.Ids_Name, true));
			param.SetParameterInfo(new ATVisualParameterInfo(@"NotificationEMail", ResX.Ids_TemplateTelephonyNotificationEMail, true));
			param.SetParameterInfo(new ATVisualParameterInfo(@"NotificationDeactivatedForInternalCalls", ResX.Ids_TemplateTelephonyNotificationDeactivatedForInternalCalls, true));
			param.SetParameterInfo(new ATVisualParameterInfo(@"NotificationDeactivatedForPickedUpCalls", ResX.Ids_TemplateTelephonyNotificationDeactivatedForPickedUpCalls, true));
			param.SetParameterInfo(new ATVisualParameterInfo(@"SoftphoneEnabled", ResX.Ids_TemplateTelephonySoftphoneEnabled) { VisualInfo = telephonyConfigured ? ATVisualServices.EnVisualInfo.Normal : ATVisualServices.EnVisualInfo.Disabled });
			param.SetParameterInfo(new ATVisualParameterInfo(@"SoftphoneMobileEnabled", ResX.Ids_TemplateTelephonySoftphoneMobileEnabled) { VisualInfo = telephonyConfigured ? ATVisualServices.EnVisualInfo.Normal : ATVisualServices.EnVisualInfo.Disabled });
			// The TURN fields reuse the collaboration template labels.
			param.SetParameterInfo(new ATVisualParameterInfo(@"TurnServer", ResX.Ids_TemplateCollaborationTurnServer, false));
			param.SetParameterInfo(new ATVisualParameterInfo(@"TurnServerEnabled", ResX.Ids_TemplateCollaborationTurnServerEnabled));
		}

		/// <summary>
		/// Method to initialize the settings container.
		/// </summary>
		/// <param name="param">Parameter object to use.</param>
		/// <param name="settings">Settings to use.</param>
		protected void InitSettingsFromParam(CFGTemplateTelephony param, ATTSettingsGeneral settings)
		{
			// Init settings from parameters
			settings.ConferencingDialInOverrides = JsonConvert.SerializeObject(param.ConferencingDialInOverrides);
			// The overrides dictionary is stored as a JSON string, mirroring the deserialization
			// in InitParamFromSettings.
			settings.AnyDeviceAllowHomeOfficeNumber = param.AnyDeviceAllowHomeOfficeNumber;
			settings.AnyDeviceAllowMobileTelephoneNumber = param.AnyDeviceAllowMobileTelephoneNumber;
			settings.AnyDeviceAllowTelephoneNumber = param.AnyDeviceAllowTelephoneNumber;
			settings.AnyDeviceAllowUserDefinedNumber = param.AnyDeviceAllowUserDefinedNumber;
			settings.AnyDeviceEnabled = param.AnyDeviceEnabled;
			settings.ArchiveJournalInterval = param.ArchiveJournalInterval;
			settings.ConferencingEnabled = param.ConferencingEnabled;
			settings.ConferencingSIPGateway = param.ConferencingSIPGateway;
			settings.Description = param.Description;
			// Guid is not assigned, so the caller decides which settings record is written by the
			// guid it constructs the settings with.
			settings.GuidTemplateContainer = param.GuidTemplateContainer;
			settings.Name = param.Name;
			settings.NotificationDeactivatedForInternalCalls = param.NotificationDeactivatedForInternalCalls;
			settings.NotificationDeactivatedForPickedUpCalls = param.NotificationDeactivatedForPickedUpCalls;
			settings.NotificationEMail = param.NotificationEMail;
			settings.SoftphoneEnabled = param.SoftphoneEnabled;
			settings.SoftphoneMobileEnabled = param.SoftphoneMobileEnabled;
			// The value is taken from the configuration file again, not from the parameter, so an
			// edit of this flag in the parameter is not saved.
			settings.ShowSoftphoneMobileInAdminUi = ATConfigFile.MobileShowSoftphoneMobileInAdminUi;
			settings.TurnServer = param.TurnServer;
			settings.TurnServerEnabled = param.TurnServerEnabled;
		}
		#endregion
	}
}
