/*
 * Reads and writes the general server settings for administrators. GetParameter loads the current
 * settings and always returns the documentation URL and its default. For admins it also copies
 * every other setting, masks the proxy password and attaches display metadata that hides fields
 * depending on installed features and product. Execute validates the proxy and published-server
 * endpoints, copies every field into a new serial settings object and saves it. When the XMPP
 * domain changes, it brackets the save with the federation start and finish calls. It copies the
 * saved URLs back into the returned object, and any failure becomes an error result rather than an
 * exception.
 */
using System;
using CALBEREL.Atlas.Federation;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Config.Base;

namespace CALBEREL.Atlas.Visualization.Config.Server
{
	[ATVisualActionType(
		ActionType = ATVisualActionTypes.TypeModifyAdministration,
		ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.AuthenticationLevelAdmin,
		IsContainerAction = true)]
	internal class ActionServerSettings : ATVisualAction
	{
		internal ActionServerSettings()
		{
		}

		/// <summary>
		/// The manager is looked up from configuration on each access rather than cached.
		/// </summary>
		public IFederationSettingsManager FederationManager
		{
			get
			{
				return CALBEREL.Atlas.Config.Base.Federation.FederationSettingsManager;
			}
		}

        public override string ActionID
		{
			get
			{
				return "AtlasServer.Settings.ActionServerSettings";
			}
        }

		public override string DisplayName
		{
			get
			{
				return ResX.Ids_ActionServerSettings;
			}
		}

		public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
		{
			// `as` gives null for a null or wrongly typed parameter. In that case the whole block
			// below is skipped, and Execute returns OK with a null payload and nothing saved.
			CFGAtlasServerSettings paramObject = a_param as CFGAtlasServerSettings;

			// This is set only after StartChangingDomain returns, so the finally calls
			// FinishChangingDomain only when a start really happened.
			bool startedChanging = false;

			try
			{
				// The admin check is made again here at execution time. A caller who fails it gets
				// an OK result, and nothing is saved.
				if ((paramObject != null) && CALBEREL.Atlas.Config.Base.Administrator.IsAdmin(ATAuthenticationServices.ClientIdentity.UserGuid, ATAuthenticationServices.ClientIdentity.Fullname, false))
				{
					if (paramObject.ProxyEnabled)
					{
						// Validation comes before anything is built or saved. A bad host/port pair
						// throws, the general catch turns it into an error result, and the stored
						// settings stay unchanged.
						if (!Net.ATIPServices.IsValidIPEndpoint(paramObject.ProxyHost, paramObject.ProxyPort))
						{
							throw new Exception(ResX.Ids_ActionServerSettingsProxyErrorBinding);
						}
						
						// A username is required only in username/password mode. In any other
						// mode, no credential field is checked.
						if (paramObject.ProxyAuthentication)
						{
                            if( paramObject.ProxyAuthenticationModeUsernamePassword )
                            {
                                if( string.IsNullOrWhiteSpace( paramObject.ProxyAuthenticationUsername))
                                {
                                    throw new Exception( ResX.Ids_ActionServerSettingsProxyErrorUsername);
                                }
                            }
						}
					}
					
					// A blank published host skips endpoint validation. PublishServer = true with
					// an empty host is therefore accepted and saved.
					if (paramObject.PublishServer && (!String.IsNullOrWhiteSpace(paramObject.PublishedServerHost)))
					{
						if (!Net.ATIPServices.IsValidIPEndpoint(paramObject.PublishedServerHost, paramObject.PublishedServerPort))
						{
							throw new Exception(ResX.Ids_ActionServerSettingsPublishedServerErrorBinding);
						}
					}
					
					// Every field listed below is taken from the client's object. The save
					// therefore replaces all of these values together rather than merging them
					// with the stored ones.
					ATGeneralSettingsSerial settings = new ATGeneralSettingsSerial();
					settings.AllowAutoLogon = paramObject.AllowAutoLogon;
					settings.EnablePushNotifications = paramObject.EnablePushNotifications;
					settings.ProxyForPushNotificationEnabled = paramObject.ProxyForPushNotificationsEnabled;
					settings.EnableWebMeeting = paramObject.EnableWebMeeting;
					settings.ProxyAuthentication = paramObject.ProxyAuthentication;
					settings.ProxyAuthenticationMode = paramObject.ProxyAuthenticationMode;
					settings.ProxyAuthenticationPassword = paramObject.ProxyAuthenticationPassword;
					settings.ProxyAuthenticationUsername = paramObject.ProxyAuthenticationUsername;
					settings.ProxyEnabled = paramObject.ProxyEnabled;
					settings.ProxyHost = paramObject.ProxyHost;
					settings.ProxyPort = paramObject.ProxyPort;
					settings.PublishedServerHost = paramObject.PublishedServerHost;
					settings.PublishedServerPort = paramObject.PublishedServerPort;
					settings.PublishServer = paramObject.PublishServer;
					settings.UrlDocumentation = paramObject.UrlDocumentation;
					settings.UrlMobile = paramObject.UrlMobile;
					settings.UrlWebClientApi = paramObject.UrlWebClientApi;
					settings.UrlUMSettings = paramObject.UrlUMSettings;
					settings.UrlWebMeeting = paramObject.UrlWebMeeting;
                    settings.XmppDomain = paramObject.XmppDomain;

					// when changing XmppDomain: block changes by other admins and unblock after changing 
					if (String.Compare(settings.XmppDomain, ATGeneralSettingsManager.Instance.XmppDomain, StringComparison.InvariantCultureIgnoreCase) != 0)
                	{
                		FederationManager.StartChangingDomain();
						startedChanging = true;
                	}
                	
					// The same settings object is read back below, so any URL values the save
					// writes into it reach the client.
					ATGeneralSettingsManager.Instance.SetSettings(settings, true);	
					
					// new default URLs from manager
					paramObject.UrlDocumentation = settings.UrlDocumentation;
					// Only the five URL fields are read back; every other field in the returned
					// object stays as the client sent it.
					paramObject.UrlMobile = settings.UrlMobile;
					paramObject.UrlWebClientApi = settings.UrlWebClientApi;
					paramObject.UrlUMSettings = settings.UrlUMSettings;
					paramObject.UrlWebMeeting = settings.UrlWebMeeting;
				}
			}
			catch (ATSecurityException secEx)
			{
				return new ATVisualActionResultError(new ATVisualParamObjectError(secEx.GetExceptionMessage()));
			}
			catch (Exception ex)
			{
				return new ATVisualActionResultError(new ATVisualParamObjectError(ex.Message)); 
			}
			finally
			{
				// unblock changes by other admins after finishing
				if (startedChanging)
				{
					try
					{
						// This runs on success and on failure alike, after a catch has already
						// built its result. Swallowing its exception stops a new exception from
						// the finally from replacing that result.
						FederationManager.FinishChangingDomain();
					}
					catch
					{
						// exceptions should be masked
					}
				}
			}
            
			// This is also reached when paramObject was null or the caller failed the admin check,
			// and in those cases nothing was saved.
			return new ATVisualActionResultOk(paramObject);
		}

		public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
		{
			// No extra properties are added, unlike the hidden information action.
			return new ATVisualActionInfo(this.ActionID, this.DisplayName);
		}

		public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
		{
			// This is the same admin check as in Execute. It gates both the constructor flag and
			// which fields get filled below.
			bool isAdmin = CALBEREL.Atlas.Config.Base.Administrator.IsAdmin(ATAuthenticationServices.ClientIdentity.UserGuid, ATAuthenticationServices.ClientIdentity.Fullname, false);

			// The constructor flag is true only when all four hold: the caller is admin, the
			// installation has the Conference_AnyDevice feature, the conferencing service is
			// enabled, and Freeswitch conferencing is enabled. If any one is false, the flag is
			// false.
			CFGAtlasServerSettings paramObject = new CFGAtlasServerSettings(isAdmin && ATInstallation.HasFeature(ATInstallationFeatures.Feature_Conference_AnyDevice) && CALBEREL.Atlas.Config.Base.Telephony.ConferencingServiceEnabled && CALBEREL.Atlas.Config.Base.Telephony.ConferencingFreeswitchEnabled);
			// For a non-admin, only UrlDocumentation and its default are filled; everything else
			// keeps its constructed value.
			ATGeneralSettingsSerial settings = ATGeneralSettingsManager.Instance.GetSettings(true);

			paramObject.UrlDocumentation = settings.UrlDocumentation;
			paramObject.UrlDocumentationDefault = ATGeneralSettingsManager.UrlDocumentationDefault;

			if (isAdmin)
			{
				paramObject.AllowAutoLogon = settings.AllowAutoLogon;
				paramObject.EnablePushNotifications = settings.EnablePushNotifications;
				paramObject.ProxyForPushNotificationsEnabled = settings.ProxyForPushNotificationEnabled;
				paramObject.EnableWebMeeting = settings.EnableWebMeeting;
				paramObject.ProxyAuthentication = settings.ProxyAuthentication;
				paramObject.ProxyAuthenticationMode = settings.ProxyAuthenticationMode;
				//don't send back password to visual layer
				if (!String.IsNullOrEmpty(settings.ProxyAuthenticationPassword))
				{
					// Any non-empty stored password is replaced by a fixed row of asterisks. A
					// null or empty stored password leaves the field at its constructed value.
					paramObject.ProxyAuthenticationPassword = "***************";
				}
                paramObject.ProxyAuthenticationUsername = settings.ProxyAuthenticationUsername;
				paramObject.ProxyEnabled = settings.ProxyEnabled;
                paramObject.ProxyHost = settings.ProxyHost;
                paramObject.ProxyPort = settings.ProxyPort;
                paramObject.PublishedServerHost = settings.PublishedServerHost;
				paramObject.PublishedServerPort = settings.PublishedServerPort;
				paramObject.PublishServer = settings.PublishServer;
				paramObject.UrlMobile = settings.UrlMobile;
				paramObject.UrlMobileDefault = ATGeneralSettingsManager.UrlMobileDefault;
				paramObject.UrlWebClientApi = settings.UrlWebClientApi;
				paramObject.UrlWebClientApiDefault = ATGeneralSettingsManager.UrlWebClientApiDefault;
				paramObject.UrlUMSettings = settings.UrlUMSettings;
				paramObject.UrlUMSettingsDefault = ATGeneralSettingsManager.UrlUMSettingsDefault;
				paramObject.UrlWebMeeting = settings.UrlWebMeeting;
				paramObject.UrlWebMeetingDefault = ATGeneralSettingsManager.UrlWebMeetingDefault;
                paramObject.XmppDomain = settings.XmppDomain;
				// These feature and product checks decide only the visibility of fields below;
				// they do not change the values already copied.
				bool enableMobile = ATInstallation.HasFeature(ATInstallationFeatures.Feature_Mobile);
				bool enableUm = ATInstallation.HasFeature(ATInstallationFeatures.Feature_Telephony) && ATInstallation.HasFeature(ATInstallationFeatures.Feature_CcUser);
				bool enablePortalOptions = ATInstallation.HasFeature(ATInstallationFeatures.Feature_CALBEREL);
				// The installed product is read through a new registry reader. For the Groupware
				// add-in, the auto-logon, push, publishing, mobile and XMPP fields get
				// VISUAL_HIDE.
				bool isProductGroupwareAddin = (new ATProductInfoFromRegistry().GetInstalledProduct() == ATProductCALBEREL.GroupwareAddin);
				// Worked case: the portal feature is present and the product is not the add-in,
				// which gives VISUAL_KEEP_OUT. If either condition fails, the result is
				// VISUAL_HIDE.
				Visualization.ATVisualServices.EnVisualInfo enableWebMeetingUrl = isProductGroupwareAddin || !enablePortalOptions ? ATVisualServices.EnVisualInfo.VISUAL_HIDE : ATVisualServices.EnVisualInfo.VISUAL_KEEP_OUT;
                bool enableWebMeetingTab = ATConfigFile.WebMeetingEnabled; // visibility of the complete tab including general properties

                // The config-file switch overrides the choice above. When it is off, both
                // EnableWebMeeting and UrlWebMeeting get VISUAL_HIDE whatever the product or
                // features.
                if (enableWebMeetingTab == false)
                {
                    enableWebMeetingUrl = ATVisualServices.EnVisualInfo.VISUAL_HIDE;                    
                }

				// Entries created without a VisualInfo initializer keep whatever default
				// ATVisualParameterInfo sets. Only the product and feature flags above switch
				// individual entries to VISUAL_HIDE.
				paramObject.SetParameterInfo(new ATVisualParameterInfo("AllowAutoLogon", ResX.Ids_ActionServerSettingsAllowAutoLogon, true, String.Empty) { VisualInfo = isProductGroupwareAddin ? Visualization.ATVisualServices.EnVisualInfo.VISUAL_HIDE : Visualization.ATVisualServices.EnVisualInfo.VISUAL_KEEP_OUT });
				paramObject.SetParameterInfo(new ATVisualParameterInfo("EnablePushNotifications", ResX.Ids_ActionServerSettingsEnablePushNotifications, true, String.Empty) { VisualInfo = isProductGroupwareAddin ? Visualization.ATVisualServices.EnVisualInfo.VISUAL_HIDE : Visualization.ATVisualServices.EnVisualInfo.VISUAL_KEEP_OUT });
				paramObject.SetParameterInfo(new ATVisualParameterInfo("ProxyForPushNotificationsEnabled", ResX.Ids_ActionServerSettingsProxyForPushNotificationsEnabled, true, String.Empty));
				paramObject.SetParameterInfo(new ATVisualParameterInfo("EnableWebMeeting", ResX.Ids_ActionServerSettingsEnableWebMeeting, true, String.Empty) { VisualInfo = enableWebMeetingUrl });
				paramObject.SetParameterInfo(new ATVisualParameterInfo("ProxyAuthentication", ResX.Ids_ActionServerSettingsProxyAuthentication, true, String.Empty));
				paramObject.SetParameterInfo(new ATVisualParameterInfo("ProxyAuthenticationModeIntegratedWindowsAuthentication", ResX.Ids_ActionServerSettingsProxyAuthenticationModeIntegratedWindowsAuthentication, true, String.Empty));
                paramObject.SetParameterInfo(new ATVisualParameterInfo("ProxyAuthenticationModeUsernamePassword", ResX.Ids_ActionServerSettingsProxyAuthenticationModeUsernamePassword, true, String.Empty));
				paramObject.SetParameterInfo(new ATVisualParameterInfo("ProxyAuthenticationPassword", ResX.Ids_ActionServerSettingsProxyAuthenticationPassword, false, String.Empty));
                paramObject.SetParameterInfo(new ATVisualParameterInfo("ProxyAuthenticationUsername", ResX.Ids_ActionServerSettingsProxyAuthenticationUsername, false, String.Empty));
				paramObject.SetParameterInfo(new ATVisualParameterInfo("ProxyBinding", ResX.Ids_ActionServerSettingsProxyBinding, false, String.Empty));
				paramObject.SetParameterInfo(new ATVisualParameterInfo("ProxyEnabled", ResX.Ids_ActionServerSettingsProxyEnabled, true, String.Empty));
                paramObject.SetParameterInfo(new ATVisualParameterInfo("PublishedServerBinding", ResX.Ids_ActionServerSettingsPublishedServerBinding, false, String.Empty) { VisualInfo = isProductGroupwareAddin ? Visualization.ATVisualServices.EnVisualInfo.VISUAL_HIDE : Visualization.ATVisualServices.EnVisualInfo.VISUAL_KEEP_OUT } );
				paramObject.SetParameterInfo(new ATVisualParameterInfo("PublishServer", ResX.Ids_ActionServerSettingsPublishServer, true, String.Empty) { VisualInfo = isProductGroupwareAddin ? Visualization.ATVisualServices.EnVisualInfo.VISUAL_HIDE : Visualization.ATVisualServices.EnVisualInfo.VISUAL_KEEP_OUT });
				paramObject.SetParameterInfo(new ATVisualParameterInfo("UrlDocumentation", ResX.Ids_ActionServerSettingsUrlDocumentation, false, String.Empty));
				// UrlMobile and UrlWebClientApi share one rule: they are hidden for the add-in or
				// when the Mobile feature is missing.
				paramObject.SetParameterInfo(new ATVisualParameterInfo("UrlMobile", ResX.Ids_ActionServerSettingsUrlMobile, false, String.Empty) { VisualInfo = isProductGroupwareAddin || !enableMobile ? Visualization.ATVisualServices.EnVisualInfo.VISUAL_HIDE : Visualization.ATVisualServices.EnVisualInfo.VISUAL_KEEP_OUT });
				paramObject.SetParameterInfo(new ATVisualParameterInfo("UrlWebClientApi", ResX.Ids_ActionServerSettingsUrlWebClientApi, false, String.Empty) { VisualInfo = isProductGroupwareAddin || !enableMobile ? Visualization.ATVisualServices.EnVisualInfo.VISUAL_HIDE : Visualization.ATVisualServices.EnVisualInfo.VISUAL_KEEP_OUT });
				// The UM settings URL needs both the Telephony and CcUser features; if either is
				// missing, or the product is the add-in, it is hidden.
				paramObject.SetParameterInfo(new ATVisualParameterInfo("UrlUMSettings", ResX.Ids_ActionServerSettingsUrlUMSettings, false, String.Empty) { VisualInfo = isProductGroupwareAddin || !enableUm ? Visualization.ATVisualServices.EnVisualInfo.VISUAL_HIDE : Visualization.ATVisualServices.EnVisualInfo.VISUAL_KEEP_OUT });
				paramObject.SetParameterInfo(new ATVisualParameterInfo("UrlWebMeeting", ResX.Ids_ActionServerSettingsUrlWebMeeting, false, String.Empty) { VisualInfo = enableWebMeetingUrl });
                paramObject.SetParameterInfo(new ATVisualParameterInfo("XmppDomain", ResX.Ids_ActionServerSettingsXmppDomain, true, String.Empty) { VisualInfo = isProductGroupwareAddin ? Visualization.ATVisualServices.EnVisualInfo.VISUAL_HIDE : Visualization.ATVisualServices.EnVisualInfo.VISUAL_KEEP_OUT });
				// This is called only in the admin branch, after every value and parameter info
				// has been set.
				paramObject.AddChangeListener();
			}

			// Non-admin callers get this object with only the documentation URL and its default
			// filled.
			return paramObject;
		}
	}
}
