/*
 * Translates presence-template settings between the stored template object
 * (AUPUserPresenceTemplateSerial, with its user config, admin appointment patterns and appointment
 * status list) and the editable CFGTemplatePresence parameter object used by the visual
 * configuration. GetParameter loads or creates the template through GetTemplate. It builds status
 * lists, graph app entries, localization and defaults-mode tables and the admin profile list from
 * CreateAdminPatternsList. For a non-null template it then fills the values through
 * InitParamFromSettings, and finally registers display info for each editable field.
 * InitSettingsFromParam runs the reverse path, writing edited values back into the template's
 * patterns, policy, status activity, user config and reset flags. The private GroupWareFlags
 * properties are shared by both directions, so the bits decoded in InitParamFromSettings are the
 * same bits encoded in InitSettingsFromParam.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.GraphAppPool;
using static CALBEREL.Atlas.Security.ATAuthenticationServices;
using CALBEREL.Atlas.UserPresence;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config.Graph;
using System.Collections.Generic;
using Microsoft.Practices.Unity;
namespace CALBEREL.Atlas.Visualization.Config.Template {
	using Config = CALBEREL.Atlas.Config;

	public static partial class Literals {
		/// <summary>
		/// Parameter key for the "delete user-created profiles" option; GetParameter registers its
		/// display info under this key because, unlike the other keys, it is not taken from
		/// CFGTemplatePresence.Literals.
		/// </summary>
		public const string deleteUserCreatedProfiles = "DeleteUserCreatedProfiles";
	}

	/// <summary>
	/// Abstrakte Basisklasse für die Aktionen zur Konfiguration des Aktionstemplates Presence.
	/// </summary>
	internal abstract class ActionTemplateBasePresence : ATVisualAction{
		#region Constructors & Destructor

		/// <summary>
		/// Empty internal constructor; the class is abstract, so only derived actions in this
		/// assembly can be created, and they hold no extra state here.
		/// </summary>
		internal ActionTemplateBasePresence(){

		}
		#endregion // Constructors & Destructor

		#region Properties

		/// <summary>
		/// Union of the UseCategories and IgnoreCategories bits. InitParamFromSettings reports
		/// "sync by category or status" only when both bits are set, and InitSettingsFromParam
		/// writes this exact pair for that option.
		/// </summary>
		private AUPGroupWareFlags GroupWareFlagsAll {
			get{ return GroupWareFlagsWith | GroupWareFlagsWithout; }
		}

		/// <summary>
		/// The ObeyReadOnly bit alone. When it is present in the stored GroupWare flags,
		/// AlwaysUseDefaultProfileTemplate is shown as true, and it is OR'd back in on save.
		/// </summary>
		private AUPGroupWareFlags GroupWareFlagsIgnore{
			get { return AUPGroupWareFlags.ObeyReadOnly; }
		}

		/// <summary>
		/// Both NoSubject and NoSubjects. UseSubjectAsTeamInfo reads as true only when neither bit
		/// is set, and saving with that option off sets both bits together.
		/// </summary>
		private AUPGroupWareFlags GroupWareFlagsNoSubject{
			get { return AUPGroupWareFlags.NoSubject | AUPGroupWareFlags.NoSubjects;  }
		}
	
		/// <summary>
		/// The UseCategories bit, written alone when only "sync by category" is chosen.
		/// </summary>
		private AUPGroupWareFlags GroupWareFlagsWith{
			get { return AUPGroupWareFlags.UseCategories; }
		}

		/// <summary>
		/// The IgnoreCategories bit. Its presence makes "sync by category" read as false even when
		/// UseCategories is set.
		/// </summary>
		private AUPGroupWareFlags GroupWareFlagsWithout{
			get { return AUPGroupWareFlags.IgnoreCategories; }
		}

		#endregion // Properties

		#region Private instance methods

		/// <summary>
		/// Builds one CFGTemplatePresencePresenceProfile per admin pattern, with its
		/// call-forwarding summary, team status text, per-language names and field display info. A
		/// null pattern collection yields an empty list rather than null. isNewTemplate only
		/// controls whether the profile name field is editable.
		/// </summary>
		private CFGTemplatePresencePresenceProfiles CreateAdminPatternsList(AUPAppointmentPatternCollection adminPatterns, ListDictionary defaultsModes, bool isNewTemplate){
			IAUPUserPresenceServices services = new AUPUserPresenceServices();
			CFGTemplatePresencePresenceProfiles lstPatterns = new CFGTemplatePresencePresenceProfiles();
			// When adminPatterns is null the loop is skipped and the empty list is returned, which
			// is how GetParameter handles a template that could not be loaded.
			if(adminPatterns != null){
				// Loaded once per call, outside the pattern loop, because every pattern needs a
				// name for every available language key.
				Dictionary<string,string> languages = Language.GetAvailableLanguages();
				
				foreach(AUPAppointmentPattern pattern in adminPatterns){
					// The pattern only stores a status GUID; the status object provides the icon,
					// index and localized names passed to the profile below.
					AUPAppointmentStatus status = services.GetAppointmentStatus(pattern.StatusGuid);
					AUPCallForwarding forwarding = (AUPCallForwarding) pattern.GetData("CallForwarding");
					// Forwarding starts as user-settable and only becomes ReadOnly when stored
					// forwarding data exists and the pattern's read-only mask has the
					// CallForwardingReadOnly bit.
					CFGTemplatePresence.DefaultsModes defaultsMode = CFGTemplatePresence.DefaultsModes.UserSettable;

					// A pattern with no stored forwarding gets a disabled "no_change" placeholder,
					// so the code below can read its fields without null checks; in that case the
					// defaults mode stays UserSettable.
					if(forwarding == null){
						forwarding = new AUPCallForwarding();
						forwarding.Enabled = false;
						forwarding.ForwardingType = "no_change";
					} else{
						if((pattern.ReadonlyMask & AUPAppointmentPatternData.CallForwardingReadOnly) != 0){
							defaultsMode = CFGTemplatePresence.DefaultsModes.ReadOnly;
						}
					}

					// These defaults stand whenever forwarding is disabled or its type string
					// matches none of the cases below, so the profile is shown as "no change".
					String typeName = ResX.Ids_PresenceProfileTemplatesRedirectNoChange;
					String typeValue = "no_change";

					if(forwarding.Enabled){
						String format = "";
						// Matching is case-insensitive through ToLower, and typeValue is stored in
						// lower case. For example, "FWD_Busy" goes to the fwd_busy branch and
						// yields typeValue "fwd_busy".
						switch(forwarding.ForwardingType.ToLower()){
							case "off":
								typeName = ResX.Ids_PresenceProfileTemplatesRedirectOff;
								typeValue = "off";
								break;
							case "busy":
								typeName = ResX.Ids_PresenceProfileTemplatesRedirectBusy;
								typeValue = "busy";
								break;
							case "fwd_all":
							case "fwd_busy":
							case "fwd_external":
							case "fwd_internal":
							case "fwd_time":
								// Picks the localized sentence for the forwarding kind, created
								// with a literal "{0}" argument so that the target can be filled
								// in below with String.Format.
								switch(forwarding.ForwardingType.ToLower()){
									case "fwd_all":
										format = ResX.Ids_PresenceProfileTemplatesRedirectAll("{0}");
										break;
									case "fwd_busy":
										format = ResX.Ids_PresenceProfileTemplatesRedirectFwdBusy("{0}");
										break;
									case "fwd_external":
										format = ResX.Ids_PresenceProfileTemplatesRedirectExternal("{0}");
										break;
									case "fwd_internal":
										format = ResX.Ids_PresenceProfileTemplatesRedirectInternal("{0}");
										break;
									case "fwd_time":
										format = ResX.Ids_PresenceProfileTemplatesRedirectTime("{0}");
										break;
								}

								// Fills the "{0}" slot. Named templates insert their localized
								// label, while None inserts the literal forwarding number. For
								// example, fwd_all with Mobile gives the "redirect all" text with
								// the mobile label in place of {0}. A template value not listed
								// here leaves typeName at the no-change text.
								switch(forwarding.ForwardingNumberTemplate){
									case AUPNumberTemplate.Mobile:
										typeName = String.Format(format, ResX.Ids_CallForwardingNumberTemplateMobile);
										break;
									case AUPNumberTemplate.None:
										typeName = String.Format(format, forwarding.ForwardingNumber);
										break;
									case AUPNumberTemplate.Private:
										typeName = String.Format(format, ResX.Ids_CallForwardingNumberTemplatePrivate);
										break;
									case AUPNumberTemplate.VoicemailCompany:
										typeName = String.Format(format, ResX.Ids_CallForwardingNumberTemplateVoicemailCompany);
										break;
									case AUPNumberTemplate.VoicemailPrivate:
										typeName = String.Format(format, ResX.Ids_CallForwardingNumberTemplateVoicemailPrivate);
										break;
								}
								typeValue = forwarding.ForwardingType.ToLower();
								break;
							case "no_change":
								typeName = ResX.Ids_PresenceProfileTemplatesRedirectNoChange;
								typeValue = "no_change";
								break;
						}
					}
					
					// Team status text is optional pattern data. A missing entry is replaced by a
					// fresh object so that teamStatus.Value can be passed unconditionally.
					AUPTeamStatusText teamStatus = (AUPTeamStatusText) pattern.GetData("TeamStatusText");

					if(teamStatus == null){
						teamStatus = new AUPTeamStatusText();
					}

					// A fresh label table is built for each profile. The redirect formats keep
					// their literal "{0}" placeholder, so the profile can format forwarding texts
					// itself later.
					ListDictionary localization = new ListDictionary();
					localization.Add("Ids_CallForwardingNumberTemplateMobile", ResX.Ids_CallForwardingNumberTemplateMobile);
					localization.Add("Ids_CallForwardingNumberTemplatePrivate", ResX.Ids_CallForwardingNumberTemplatePrivate);
					localization.Add("Ids_CallForwardingNumberTemplateVoicemailCompany", ResX.Ids_CallForwardingNumberTemplateVoicemailCompany);
					localization.Add("Ids_CallForwardingNumberTemplateVoicemailPrivate", ResX.Ids_CallForwardingNumberTemplateVoicemailPrivate);
					localization.Add("Ids_PresenceProfileTemplatesRedirectAll", ResX.Ids_PresenceProfileTemplatesRedirectAll("{0}"));
					localization.Add("Ids_PresenceProfileTemplatesRedirectBusy", ResX.Ids_PresenceProfileTemplatesRedirectBusy);
					localization.Add("Ids_PresenceProfileTemplatesRedirectExternal", ResX.Ids_PresenceProfileTemplatesRedirectExternal("{0}"));
					localization.Add("Ids_PresenceProfileTemplatesRedirectFwdBusy", ResX.Ids_PresenceProfileTemplatesRedirectFwdBusy("{0}"));
					localization.Add("Ids_PresenceProfileTemplatesRedirectInternal", ResX.Ids_PresenceProfileTemplatesRedirectInternal("{0}"));
					localization.Add("Ids_PresenceProfileTemplatesRedirectNoChange", ResX.Ids_PresenceProfileTemplatesRedirectNoChange);
					localization.Add("Ids_PresenceProfileTemplatesRedirectOff", ResX.Ids_PresenceProfileTemplatesRedirectOff);
					localization.Add("Ids_PresenceProfileTemplatesRedirectTime", ResX.Ids_PresenceProfileTemplatesRedirectTime("{0}"));
				
					// The read-only flag comes from the ReadOnly bit of the pattern mask. The five
					// template booleans are mutually exclusive comparisons against the single
					// stored ForwardingNumberTemplate, so at most one of them is true.
					CFGTemplatePresencePresenceProfile profile = 
						new CFGTemplatePresencePresenceProfile(
						pattern.AppointmentPatternGuid.ToString(),
						pattern.Name,
						pattern.Active,
						pattern.Default,
						(pattern.ReadonlyMask & AUPAppointmentPatternData.ReadOnly) != 0,
						(uint) ReadOnlyItems.Call_Forwarding,
						status.StatusGuid.ToString(),
						status.IconId.ToString(),						
						status.Index,
						status.GetName(ClientIdentity.Locale),
						defaultsMode,
						typeName,
						forwarding.ForwardingNumber,
						(forwarding.ForwardingNumberTemplate == AUPNumberTemplate.Mobile),
						(forwarding.ForwardingNumberTemplate == AUPNumberTemplate.None), 
						(forwarding.ForwardingNumberTemplate == AUPNumberTemplate.Private),
						(forwarding.ForwardingNumberTemplate == AUPNumberTemplate.VoicemailCompany),
						(forwarding.ForwardingNumberTemplate == AUPNumberTemplate.VoicemailPrivate),
						typeValue,
						teamStatus.Value,
						defaultsModes,
						localization);

					// Per-language names are keyed by pattern GUID but take the status name in
					// each language, not the pattern's own name.
					foreach(string language in languages.Keys){
						lstPatterns.AddAdminPatternName(language, pattern.AppointmentPatternGuid.ToString(), status.GetName(language));
					}

					// Created here but registered later together with the other field infos. The
					// profile name can be edited only while the template is new, and is read-only
					// for existing templates.
					ATVisualParameterInfo nameInfo =
						new ATVisualParameterInfo(
							CFGTemplatePresencePresenceProfile.Literals.Name,
							ResX.Ids_ProfileName,
							true,
							"") {
							VisualInfo = isNewTemplate ? ATVisualServices.EnVisualInfo.Normal : ATVisualServices.EnVisualInfo.ReadOnly
						};

					// Each field of the profile is given display info: its key, a label (empty for
					// fields without a visible caption) and a flag. Number, type and team text use
					// false, all others true.
					profile.SetParameterInfo(
						new ATVisualParameterInfo(
							CFGTemplatePresencePresenceProfile.Literals.Active,
							ResX.Ids_ProfileActive,
							true,
							""));

					profile.SetParameterInfo(
						new ATVisualParameterInfo(
							CFGTemplatePresencePresenceProfile.Literals.AppointmentStatusGuid,
							ResX.Ids_PresenceState,
							true,
							""));

					profile.SetParameterInfo(
						new ATVisualParameterInfo(
							CFGTemplatePresencePresenceProfile.Literals.CallForwardingDefaultsMode,
							"",
							true,
							""));

					profile.SetParameterInfo(
						new ATVisualParameterInfo(
							CFGTemplatePresencePresenceProfile.Literals.CallForwardingNumber,
							ResX.Ids_ForwardingNumber,
							false,
							""));

					profile.SetParameterInfo(
						new ATVisualParameterInfo(
							CFGTemplatePresencePresenceProfile.Literals.CallForwardingNumberTemplateMobile,
							"",
							true,
							""));

					profile.SetParameterInfo(
						new ATVisualParameterInfo(
							CFGTemplatePresencePresenceProfile.Literals.CallForwardingNumberTemplateOff,
							"",
							true,
							""));

					profile.SetParameterInfo(
						new ATVisualParameterInfo(
							CFGTemplatePresencePresenceProfile.Literals.CallForwardingNumberTemplatePrivate,
							"",
							true,
							""));

					profile.SetParameterInfo(
						new ATVisualParameterInfo(
							CFGTemplatePresencePresenceProfile.Literals.CallForwardingNumberTemplateVoicemailCompany,
							"",
							true,
							""));

					profile.SetParameterInfo(
						new ATVisualParameterInfo(
							CFGTemplatePresencePresenceProfile.Literals.CallForwardingNumberTemplateVoicemailPrivate,
							"",
							true,
							""));

					profile.SetParameterInfo(
						new ATVisualParameterInfo(
							CFGTemplatePresencePresenceProfile.Literals.CallForwardingType,
							ResX.Ids_ForwardingType,
							false,
							""));

					profile.SetParameterInfo(nameInfo);

					profile.SetParameterInfo(
						new ATVisualParameterInfo(
							CFGTemplatePresencePresenceProfile.Literals.TeamStatusText,
							ResX.Ids_TeamInfo,
							false,
							""));

					// The profile is added only after all its parameter infos are set.
					lstPatterns.Add(profile);
				}
			}
			
			// Never null; it is empty when there are no admin patterns.
			return lstPatterns;
		}

		/// <summary>
		/// Maps each forwarding type key to its description, in the order of
		/// AUPCallForwarding.ForwardingTypes. The ListDictionary Add throws on a duplicate key, and
		/// the cast makes a non-string description fail with an InvalidCastException.
		/// </summary>
		private ListDictionary CreateForwardingTypesList(){
			ListDictionary types = new ListDictionary();

			foreach(String strType in AUPCallForwarding.ForwardingTypes){
				types.Add(strType, (string) AUPCallForwarding.ForwardingDescriptions[strType]);
			}

			return types;
		}

		#endregion // Private instance methods

		#region IConfigTemplateAction implementation	
	
		/// <summary>
		/// Holt den Parameter zu der angegebenen Objekt-ID innerhalb des angegebenen Containers.<br/>
		/// Erzeugt bei Bedarf ein neues Template mit Default-Werten.
		/// </summary>
		/// <param name="a_containerID">ID des Containers, in dem sich das gewünschte Objekt befindet.</param>
		/// <param name="a_objectID">ID des gewünschten Objekts.</param>
		/// <returns>Parameter-Objekt oder Fehler-Parameter-Objekt bei Fehler.</returns>
		public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID){
			
			// Any exception while loading or building the parameter is turned into an
			// ATVisualParamObjectError that carries the message, so callers always get an
			// IATVisualParamObject back.
			try{
                		bool isNewTemplate = false;
				// isNewTemplate becomes true when the ID stands for a new template. It later
				// decides whether profile names are editable and whether a change listener is
				// attached.
				AUPUserPresenceTemplateSerial template = GetTemplate(a_objectID, out isNewTemplate);
				
				// These start empty or null so that a null template still produces a complete,
				// empty parameter object.
				AUPAppointmentPatternCollection adminPatterns = null;
				CFGTemplatePresenceAppointmentStatusList availableAppointmentStatusList = new CFGTemplatePresenceAppointmentStatusList();
				CFGTemplatePresenceAppointmentStatusList lstStates = new CFGTemplatePresenceAppointmentStatusList();
				AUPAppointmentStatusCollection states = null;
				var graphapps = new List<CFGGraphApp>();
                
				if (template != null){
					adminPatterns = template.AdminPatterns;
					states = template.AppointmentStatusList;

					// Each status is converted twice into identical but separate entries, so the
					// two lists passed to CFGTemplatePresence do not share item instances. The
					// second argument is true only when neither PublicStatus nor ActiveStatus is
					// set, and the third is true when either AppointmentStatus or CalendarStatus
					// is set.
					foreach(AUPAppointmentStatus state in states){
						availableAppointmentStatusList.Add(
							new CFGTemplatePresenceAppointmentStatus(
								state.Active,
								(state.Flags & AUPAppointmentStatusFlags.PublicStatus) == 0 && 
								(state.Flags & AUPAppointmentStatusFlags.ActiveStatus) == 0,
								(state.Flags & AUPAppointmentStatusFlags.AppointmentStatus) != 0 || 
								(state.Flags & AUPAppointmentStatusFlags.CalendarStatus) != 0,
								(state.Flags & AUPAppointmentStatusFlags.Evaluate) != 0,
                                                               (state.Flags & AUPAppointmentStatusFlags.PublicStatus) != 0,
                                                               (state.Flags & AUPAppointmentStatusFlags.ActiveStatus) != 0,
								state.IconId,
								state.Index,
								state.GetName(ClientIdentity.Locale),
								state.StatusGuid.ToString(),
								(state.Icon == AUPStatusIcon.Teams)
							)							
						);
						
						lstStates.Add(
							new CFGTemplatePresenceAppointmentStatus(
								state.Active,
								(state.Flags & AUPAppointmentStatusFlags.PublicStatus) == 0 && 
								(state.Flags & AUPAppointmentStatusFlags.ActiveStatus) == 0,
								(state.Flags & AUPAppointmentStatusFlags.AppointmentStatus) != 0 || 
								(state.Flags & AUPAppointmentStatusFlags.CalendarStatus) != 0,
								(state.Flags & AUPAppointmentStatusFlags.Evaluate) != 0,
                                                               (state.Flags & AUPAppointmentStatusFlags.PublicStatus) != 0,
                                                               (state.Flags & AUPAppointmentStatusFlags.ActiveStatus) != 0,
								state.IconId,
								state.Index,
								state.GetName(ClientIdentity.Locale),
								state.StatusGuid.ToString(),
								state.Icon == AUPStatusIcon.Teams)
							);
					}
				}

				// Test for available services
                var resolvedGraphAppPool = ATObjectFactory.Instance.Resolve<IGraphAppPool>(true);
                // The resolved wrapper may hold no interface. In that case graphapps stays empty
                // and the Office 365 application choice offers nothing.
                var graphAppPool = resolvedGraphAppPool.Interface;
                if (graphAppPool != null)
                {
                    // Each pool app is copied field by field into a CFGGraphApp, including the
                    // credential fields, because InitSettingsFromParam later reads these values
                    // from the selected entry.
                    var apps = graphAppPool.GetApps();

                    graphapps.AddRange(apps.Select(a_app => new CFGGraphApp()
                    {
                        AppId = a_app.AppId,
                        AuthorizationRedirectUrl = a_app.AuthorizationRedirectUrl,
                        ClientSecret = a_app.ClientSecret,
                        Description = a_app.Description,
                        Displayname = a_app.Displayname,
                        Id = a_app.Id,
                        Tenant = a_app.Tenant
                    }));
                }

				// Maps both defaults modes to their labels. The same table is handed to every
				// profile and to the template parameter.
				ListDictionary defaultsModes = new ListDictionary();
				defaultsModes.Add(CFGTemplatePresence.DefaultsModes.ReadOnly, ResX.Ids_TemplatePresenceDefaultsOnReadOnly);
				defaultsModes.Add(CFGTemplatePresence.DefaultsModes.UserSettable, ResX.Ids_TemplatePresenceDefaultsOn);

				// Template-level labels, a superset of the per-profile table that adds column
				// headings and field captions. Redirect formats again keep "{0}" for later
				// formatting.
				ListDictionary localization = new ListDictionary();
				localization.Add("Ids_CallForwardingNumberTemplateMobile", ResX.Ids_CallForwardingNumberTemplateMobile);
				localization.Add("Ids_CallForwardingNumberTemplatePrivate", ResX.Ids_CallForwardingNumberTemplatePrivate);
				localization.Add("Ids_CallForwardingNumberTemplateVoicemailCompany", ResX.Ids_CallForwardingNumberTemplateVoicemailCompany);
				localization.Add("Ids_CallForwardingNumberTemplateVoicemailPrivate", ResX.Ids_CallForwardingNumberTemplateVoicemailPrivate);
				localization.Add("Ids_PresenceProfileTemplatesColActive", ResX.Ids_PresenceProfileTemplatesColActive);
				localization.Add("Ids_PresenceProfileTemplatesColPatternName", ResX.Ids_PresenceProfileTemplatesColPatternName);
				localization.Add("Ids_PresenceProfileTemplatesColStatusName", ResX.Ids_PresenceProfileTemplatesColStatusName);
				localization.Add("Ids_PresenceProfileTemplatesColStatusText", ResX.Ids_PresenceProfileTemplatesColStatusText);
				localization.Add("Ids_PresenceProfileTemplatesColForwarding", ResX.Ids_PresenceProfileTemplatesColForwarding);
				localization.Add("Ids_PresenceProfileTemplatesRedirectAll", ResX.Ids_PresenceProfileTemplatesRedirectAll("{0}"));
				localization.Add("Ids_PresenceProfileTemplatesRedirectBusy", ResX.Ids_PresenceProfileTemplatesRedirectBusy);
				localization.Add("Ids_PresenceProfileTemplatesRedirectExternal", ResX.Ids_PresenceProfileTemplatesRedirectExternal("{0}"));
				localization.Add("Ids_PresenceProfileTemplatesRedirectFwdBusy", ResX.Ids_PresenceProfileTemplatesRedirectFwdBusy("{0}"));
				localization.Add("Ids_PresenceProfileTemplatesRedirectInternal", ResX.Ids_PresenceProfileTemplatesRedirectInternal("{0}"));
				localization.Add("Ids_PresenceProfileTemplatesRedirectNoChange", ResX.Ids_PresenceProfileTemplatesRedirectNoChange);
				localization.Add("Ids_PresenceProfileTemplatesRedirectOff", ResX.Ids_PresenceProfileTemplatesRedirectOff);
				localization.Add("Ids_PresenceProfileTemplatesRedirectTime", ResX.Ids_PresenceProfileTemplatesRedirectTime("{0}"));
				localization.Add("Ids_ProfileActive", ResX.Ids_ProfileActive);
				localization.Add("Ids_PresenceState", ResX.Ids_PresenceState);
				localization.Add("Ids_ProfileName", ResX.Ids_ProfileName);
				localization.Add("Ids_ForwardingNumber", ResX.Ids_ForwardingNumber);
				localization.Add("Ids_ForwardingType", ResX.Ids_ForwardingType);
				localization.Add("Ids_TeamInfo", ResX.Ids_TeamInfo);

				// CreateAdminPatternsList runs twice, so the first two arguments are separate
				// lists with equal content. The Skype flag is null when no integration manager
				// exists, and the default status texts are null when there is no template.
				CFGTemplatePresence param = 
					new CFGTemplatePresence(
						CreateAdminPatternsList(adminPatterns, defaultsModes, isNewTemplate),
						CreateAdminPatternsList(adminPatterns, defaultsModes, isNewTemplate),
						availableAppointmentStatusList,
						lstStates,
						defaultsModes,
						CreateForwardingTypesList(),
						(uint) ReadOnlyItems.Call_Forwarding,
						localization,
						Config.Base.Integration.IntegrationManager?.IsPresenceSyncSkypeEnabled(),
						template?.DefaultsStatusTextList,
						graphapps
						);					
	
				// Stored values are copied only when a template exists; otherwise the parameter
				// keeps the defaults from its constructor.
				if(template != null){
					InitParamFromSettings(param, template);

					Config.Base.Template.InitTemplateBase(template.Guid, Literals.Presence, param);
				}

				// Each template-level field is given display info from here on: key, label (empty
				// for uncaptioned defaults-mode fields) and a flag, with false only for the
				// description, the three profile selections and the Graph application field.
				param.SetParameterInfo(
					new ATVisualParameterInfo(
						CFGTemplatePresence.Literals.AllowAddProfileTemplates,
						ResX.Ids_TemplatePresenceAllowAddProfileTemplates,
						true,
						""));
				
				param.SetParameterInfo(
					new ATVisualParameterInfo(
						CFGTemplatePresence.Literals.AlwaysUseDefaultProfileTemplate,
						ResX.Ids_TemplatePresenceAlwaysUseDefaultProfileTemplate,
						true,
						""));

				param.SetParameterInfo(
					new ATVisualParameterInfo(
						CFGTemplatePresence.Literals.AutomaticActivationOnAppQuitDefaultsMode,
						"",
						true,
						""));

				param.SetParameterInfo(
					new ATVisualParameterInfo(
						CFGTemplatePresence.Literals.AutomaticActivationOnAppStartDefaultsMode,
						"",
						true,
						""));

				param.SetParameterInfo(
					new ATVisualParameterInfo(
						CFGTemplatePresence.Literals.AutomaticActivationOnUserInactivityDefaultsMode,
						"",
						true,
						""));

				param.SetParameterInfo(
					new ATVisualParameterInfo(
						CFGTemplatePresence.Literals.AutomaticCalendarSyncDefaultsMode,
						"",
						true,
						""));
				
				param.SetParameterInfo(
					new ATVisualParameterInfo(
						CFGTemplatePresence.Literals.AutomaticCalendarSyncEnabled,
						ResX.Ids_TemplatePresenceAutomaticCalendarSyncEnabled,
						true,
						""));
				
				param.SetParameterInfo(
					new ATVisualParameterInfo(
						CFGTemplatePresence.Literals.AutomaticPresenceProfileActivationOnAppQuit,
						ResX.Ids_TemplatePresenceAutomaticPresenceProfileActivationOnAppQuit,
						true,
						""));
				
				param.SetParameterInfo(
					new ATVisualParameterInfo(
						CFGTemplatePresence.Literals.AutomaticPresenceProfileActivationOnAppStart,
						ResX.Ids_TemplatePresenceAutomaticPresenceProfileActivationOnAppStart,
						true,
						""));
				
				param.SetParameterInfo(
					new ATVisualParameterInfo(
						CFGTemplatePresence.Literals.AutomaticPresenceProfileActivationOnUserInactivity,
						ResX.Ids_TemplatePresenceAutomaticPresenceProfileActivationOnUserInactivity,
						true,
						""));
				
				param.SetParameterInfo(
					new ATVisualParameterInfo(
						CFGTemplatePresence.Literals.CompatibilityEnabled,
						ResX.Ids_TemplatePresenceCompatibilityEnabled,
						true,
						""));
				
				param.SetParameterInfo(
					new ATVisualParameterInfo(
						CFGTemplatePresence.Literals.DefaultProfileTemplate,
						ResX.Ids_TemplatePresenceDefaultProfileTemplate,
						true,
						""));

				// The key for this field comes from the Literals constant in this file rather than
				// from CFGTemplatePresence.Literals.
				param.SetParameterInfo(
					new ATVisualParameterInfo(
						Literals.deleteUserCreatedProfiles,
						ResX.Ids_TemplatePresenceDeleteUserCreatedProfiles,
						true,
						""));

				param.SetParameterInfo(
					new ATVisualParameterInfo(
						CFGTemplatePresence.Literals.Description,
						ResX.Ids_Description,
						false,
						""));
				
				param.SetParameterInfo(
					new ATVisualParameterInfo(
						CFGTemplatePresence.Literals.Name,
						ResX.Ids_Name,
						true,
						""));
				
				param.SetParameterInfo(
					new ATVisualParameterInfo(
						CFGTemplatePresence.Literals.PresenceProfileOnAppQuit,
						"",
						false,
						""));
				
				param.SetParameterInfo(
					new ATVisualParameterInfo(
						CFGTemplatePresence.Literals.PresenceProfileOnAppStart,
						"",
						false,
						""));
				
				param.SetParameterInfo(
					new ATVisualParameterInfo(
						CFGTemplatePresence.Literals.PresenceProfileOnUserInactivity,
						"",
						false,
						""));	
			
				param.SetParameterInfo(
					new ATVisualParameterInfo(
						CFGTemplatePresence.Literals.ResetUserChanges,
						ResX.Ids_TemplatePresenceResetUserChanges,
						true,
						""));

				param.SetParameterInfo(
					new ATVisualParameterInfo(
						CFGTemplatePresence.Literals.SetInactiveAfter,
						ResX.Ids_TemplatePresenceSetInactiveAfter,
						true,
						""));
				
				param.SetParameterInfo(
					new ATVisualParameterInfo(
						CFGTemplatePresence.Literals.SetInactiveWhenConsoleLocked,
						ResX.Ids_TemplatePresenceSetInactiveWhenConsoleLocked,
						true,
						""));
				
				param.SetParameterInfo(
					new ATVisualParameterInfo(
						CFGTemplatePresence.Literals.SyncAppointmentsByCategory,
						ResX.Ids_TemplatePresenceSyncAppointmentsByCategory,
						true,
						""));
				
				param.SetParameterInfo(
					new ATVisualParameterInfo(
						CFGTemplatePresence.Literals.SyncAppointmentsByCategoryOrStatus,
						ResX.Ids_TemplatePresenceSyncAppointmentsByCategoryOrStatus,
						true,
						""));

				param.SetParameterInfo(
				new ATVisualParameterInfo(
					CFGTemplatePresence.Literals.SyncCalendarModeByClient,
					ResX.Ids_TemplatePresenceSyncCalendarModeClient,
					true,
					""));

				param.SetParameterInfo(
				new ATVisualParameterInfo(
					CFGTemplatePresence.Literals.AllowClientSideOffice365Sync,
					ResX.Ids_TemplatePresenceAllowClientSideOffice365Adjustment,
					true,
					""));

				param.SetParameterInfo(
				new ATVisualParameterInfo(
					CFGTemplatePresence.Literals.GraphApplicationForOffice365,
					ResX.Ids_TemplatePresenceGraphApiApplicationsForOffice365,
					false,
					""));

				param.SetParameterInfo(
				new ATVisualParameterInfo(
					CFGTemplatePresence.Literals.SyncCalendarModeByServer,
					ResX.Ids_TemplatePresenceSyncCalendarModeServer,
					true,
					""));
				
				param.SetParameterInfo(
					new ATVisualParameterInfo(
						CFGTemplatePresence.Literals.SyncPrefetch,
						ResX.Ids_TemplatePresenceSyncPrefetch,
						true,
						""));
				
				param.SetParameterInfo(
					new ATVisualParameterInfo(
						CFGTemplatePresence.Literals.UseSubjectAsTeamInfo,
						ResX.Ids_TemplatePresenceUseSubjectAsTeamInfo,
						true,
						""));

				param.SetParameterInfo(
					new ATVisualParameterInfo(
						CFGTemplatePresence.Literals.NoSyncPresenceWithSkype,
						ResX.Ids_TemplatePresenceNoSyncPresenceWithSkype,
						true,
						""));


				param.SetParameterInfo(
					new ATVisualParameterInfo(
						CFGTemplatePresence.Literals.SyncByTelephoneAndPresenceStatus,
						ResX.Ids_TemplatePresenceSyncByTelephoneAndPresenceStatus,
						true,
						""));


				param.SetParameterInfo(
					new ATVisualParameterInfo(
						CFGTemplatePresence.Literals.SyncByTelephoneStatus,
						ResX.Ids_TemplatePresenceSyncByTelephoneStatus,
						true,
						""));

				param.SetParameterInfo(
					new ATVisualParameterInfo(
						CFGTemplatePresence.Literals.SkypeForBusinessPresenceSyncMethodByServer,
						ResX.Ids_TemplatePresenceSkypeForBusinessPresenceSyncMethodByServer,
						true,
						""));

				param.SetParameterInfo(
					new ATVisualParameterInfo(
						CFGTemplatePresence.Literals.SkypeForBusinessPresenceSyncMethodByLocal,
						ResX.Ids_TemplatePresenceSkypeForBusinessPresenceSyncMethodByLocal,
						true,
						""));

				param.SetParameterInfo(
					new ATVisualParameterInfo(
						CFGTemplatePresence.Literals.SkypeForBusinessPresenceSyncBidirectional,
						ResX.Ids_TemplatePresenceSkypeForBusinessPresenceSyncBidirectional,
						true,
						""));

				param.SetParameterInfo(
					new ATVisualParameterInfo(
						CFGTemplatePresence.Literals.AutomaticSkypePresenceSyncDefaultsMode,
						"",
						true,
						""));

				//TEAMS

				param.SetParameterInfo(
					new ATVisualParameterInfo(
						CFGTemplatePresence.Literals.MsTeamsNoSync,
						ResX.Ids_TemplatePresenceNoSyncPresenceWithSkype,
						true,
						""));

				// The Teams sync choices are registered with the same label resources as the
				// corresponding Skype for Business options.
				param.SetParameterInfo(
					new ATVisualParameterInfo(
						CFGTemplatePresence.Literals.MsTeamsSyncByTelephoneAndPresenceStatus,
						ResX.Ids_TemplatePresenceSyncByTelephoneAndPresenceStatus,
						true,
						""));

				param.SetParameterInfo(
					new ATVisualParameterInfo(
						CFGTemplatePresence.Literals.MsTeamsSyncByTelephoneStatus,
						ResX.Ids_TemplatePresenceSyncByTelephoneStatus,
						true,
						""));
			

				param.SetParameterInfo(
					new ATVisualParameterInfo(
						CFGTemplatePresence.Literals.MsTeamsRememberAccount,
						ResX.Ids_MsTeamsSyncRemmemberLogindata,
						true,
						""));


				param.SetParameterInfo(
					new ATVisualParameterInfo(
						CFGTemplatePresence.Literals.AutomaticMsTeamsPresenceSyncDefaultsMode,
						"",
						true,
						""));

				// Only an existing template gets a change listener; a freshly created one is
				// returned without it.
				if (!isNewTemplate) {
					param.AddChangeListener();
				}

				return param;
			}
			catch(Exception e){
				// Only the exception message is kept; the exception type and stack trace are not
				// passed on.
				return new ATVisualParamObjectError(e.Message);
			}
		}

		/// <summary>
		/// Returns a new template when objectID is the empty GUID string or the templates node ID.
		/// Otherwise it returns the first result of a query for that ID. If no config manager is
		/// available, it returns null and leaves isNewTemplate false.
		/// </summary>
		protected AUPUserPresenceTemplateSerial GetTemplate(string objectID, out bool isNewTemplate){
            isNewTemplate = false;
			IAUPConfigManager configMgr = Config.Base.Presence.AUPConfigManager;
			AUPUserPresenceTemplateSerial template = null;
			
			if(configMgr != null){
				// objectID must not be null, or Equals throws here; GetParameter catches that and
				// returns an error object.
				if(objectID.Equals(ATGuid.EmptyGuid().ToString()) || objectID.Equals(Config.CFGDefines.Templates.NodeID)){
                    isNewTemplate = true;
                    template = configMgr.CreateTemplate();
				} else{
					AUPTemplateQueryParam param = AUPTemplateQueryParam.All;
					// Only the first query result is used. If it is not an
					// AUPUserPresenceTemplateSerial, the as-cast gives null, the same result as an
					// empty or null list.
					ArrayList templates = configMgr.QueryTemplates(param, objectID);
					
					if(templates != null && templates.Count > 0){
						template = templates[0] as AUPUserPresenceTemplateSerial;
					}
				}
			}

			return template;
		}

		/// <summary>
		/// Copies the stored template and its user config into the parameter object, turning bit
		/// masks and enum values into the booleans and defaults modes shown in the editor.
		/// InitSettingsFromParam performs the matching reverse mapping.
		/// </summary>
		protected void InitParamFromSettings(CFGTemplatePresence param, AUPUserPresenceTemplateSerial template){
			AUPUserConfig userConfig = new AUPUserConfig();
			AUPUserConfigData defaultConfigData = AUPUserConfigData.None;

			// Fills userConfig from the template. The defaults mask it also returns is not used by
			// this method.
			template.GetUserConfig(ref userConfig, ref defaultConfigData);

			param.Description = template.Description;
			param.Guid = template.Guid;
			param.GuidTemplateContainer = template.GuidTemplateContainer;
			param.Name = template.Name;
			// Adding profiles is allowed unless the template policy carries NoProfileTemplatesAdd,
			// the same bit InitSettingsFromParam sets or clears.
			param.AllowAddProfileTemplates = (template.Policy & AUPPolicy.NoProfileTemplatesAdd) == 0;
			

			param.AlwaysUseDefaultProfileTemplate = (userConfig.GroupWareFlags & GroupWareFlagsIgnore) == GroupWareFlagsIgnore;
			
			// Each defaults mode comes from one read-only bit of the user config: bit clear means
			// UserSettable, bit set means ReadOnly. The same pattern repeats below for away,
			// sign-off, sign-on, Skype and Teams.
			if ((userConfig.ReadonlyMask & AUPUserConfigData.GroupWareAutoReadOnly) == 0) {
				param.AutomaticCalendarSyncDefaultsMode = CFGTemplatePresence.DefaultsModes.UserSettable;
			} else {
				param.AutomaticCalendarSyncDefaultsMode = CFGTemplatePresence.DefaultsModes.ReadOnly;
			}

			param.AutomaticCalendarSyncEnabled = userConfig.GroupWareAutoEnabled;
			param.SyncCalendarModeByServer = userConfig.GroupWareSyncMethodeByServer;
			// Server and client calendar sync modes are always opposites, as are the two Skype
			// sync methods below.
			param.SyncCalendarModeByClient = !userConfig.GroupWareSyncMethodeByServer;
			param.AllowClientSideOffice365Sync = userConfig.GroupWareLocalSyncType == AUPGroupWareLocalSyncType.Office365;
			param.GraphApplicationForOffice365 = userConfig.GroupWareOutlook365AppId;                                                                                    
			// The three Skype options are equality tests against a single enum, so at most one is
			// true. A value that matches none leaves all three false, and the Teams options below
			// behave the same way.
			param.NoSyncPresenceWithSkype = userConfig.SkypeForBusinessSyncType == AUPSkypeForBusinessSyncType.None;
			param.SyncByTelephoneAndPresenceStatus = userConfig.SkypeForBusinessSyncType == AUPSkypeForBusinessSyncType.TelephoneAndAvailablity;
			param.SyncByTelephoneStatus = userConfig.SkypeForBusinessSyncType == AUPSkypeForBusinessSyncType.TelephoneCall;

			param.SkypeForBusinessPresenceSyncMethodByServer = userConfig.SkypeForBusinessPresenceSyncMethodByServer;
			param.SkypeForBusinessPresenceSyncMethodByLocal = !userConfig.SkypeForBusinessPresenceSyncMethodByServer;
			param.SkypeForBusinessPresenceSyncBidirectional = !userConfig.SkypeForBusinessPresenceSyncOneWay;


			param.MsTeamsNoSync = userConfig.MsTeamsSyncType == AUPMsTeamsSyncType.None;
			param.MsTeamsSyncByTelephoneAndPresenceStatus = userConfig.MsTeamsSyncType == AUPMsTeamsSyncType.TelephoneAndAvailablity;
			param.MsTeamsSyncByTelephoneStatus = userConfig.MsTeamsSyncType == AUPMsTeamsSyncType.TelephoneCall;
			param.MsTeamsRememberAccount = userConfig.MsTeamsRememberAccount;

			// The stored default pattern is applied only if its GUID string is among the offered
			// default profile templates; otherwise the parameter keeps its initial selection.
			if(param.DefaultProfileTemplates.Contains(userConfig.GroupWareDefaultPattern.ToString())){
				param.DefaultProfileTemplate = userConfig.GroupWareDefaultPattern.ToString();
			}

			// Worked cases: only UseCategories gives ByCategory true and OrStatus false; both bits
			// give ByCategory false and OrStatus true; only IgnoreCategories, or neither, gives
			// both false.
			param.SyncAppointmentsByCategory = ((userConfig.GroupWareFlags & GroupWareFlagsWith) == GroupWareFlagsWith) && ((userConfig.GroupWareFlags & GroupWareFlagsWithout) == 0);
			param.SyncAppointmentsByCategoryOrStatus = (userConfig.GroupWareFlags & GroupWareFlagsAll) == GroupWareFlagsAll;
			param.SyncPrefetch = userConfig.GroupWareSyncDays;
			

			param.UseSubjectAsTeamInfo = (userConfig.GroupWareFlags & GroupWareFlagsNoSubject) == 0;

			if ((userConfig.ReadonlyMask & AUPUserConfigData.AwayAutoReadOnly) == 0) {
				param.AutomaticActivationOnUserInactivityDefaultsMode = CFGTemplatePresence.DefaultsModes.UserSettable;
			} else {
				param.AutomaticActivationOnUserInactivityDefaultsMode = CFGTemplatePresence.DefaultsModes.ReadOnly;
			}

			if ((userConfig.ReadonlyMask & AUPUserConfigData.SignedOffAutoReadOnly) == 0) {
				param.AutomaticActivationOnAppQuitDefaultsMode = CFGTemplatePresence.DefaultsModes.UserSettable;
			} else {
				param.AutomaticActivationOnAppQuitDefaultsMode = CFGTemplatePresence.DefaultsModes.ReadOnly;
			}

			if ((userConfig.ReadonlyMask & AUPUserConfigData.SignedOnAutoReadOnly) == 0) {
				param.AutomaticActivationOnAppStartDefaultsMode = CFGTemplatePresence.DefaultsModes.UserSettable;
			} else {
				param.AutomaticActivationOnAppStartDefaultsMode = CFGTemplatePresence.DefaultsModes.ReadOnly;
			}

			if ((userConfig.ReadonlyMask & AUPUserConfigData.SkypeForBusinessSyncReadOnly) == 0) {
				param.AutomaticSkypePresenceSyncDefaultsMode = CFGTemplatePresence.DefaultsModes.UserSettable;
			} else {
				param.AutomaticSkypePresenceSyncDefaultsMode = CFGTemplatePresence.DefaultsModes.ReadOnly;
			}

			if ((userConfig.ReadonlyMask & AUPUserConfigData.MsTeamsSyncReadOnly) == 0) {
				param.AutomaticMsTeamsPresenceSyncDefaultsMode = CFGTemplatePresence.DefaultsModes.UserSettable;
			} else {
				param.AutomaticMsTeamsPresenceSyncDefaultsMode = CFGTemplatePresence.DefaultsModes.ReadOnly;
			}

			param.AutomaticPresenceProfileActivationOnAppQuit = userConfig.SignedOffAutoEnabled;
			param.AutomaticPresenceProfileActivationOnAppStart = userConfig.SignedOnAutoEnabled;
			param.AutomaticPresenceProfileActivationOnUserInactivity = userConfig.AwayAutoEnabled;

			// As with the default pattern, each automatic-activation profile is selected only when
			// its stored GUID is in the matching list of offered profiles.
			if(param.PresenceProfilesOnAppQuit.Contains(userConfig.SignedOffDefaultPattern.ToString())){
				param.PresenceProfileOnAppQuit = userConfig.SignedOffDefaultPattern.ToString();
			}

			if(param.PresenceProfilesOnAppStart.Contains(userConfig.SignedOnDefaultPattern.ToString())){
				param.PresenceProfileOnAppStart = userConfig.SignedOnDefaultPattern.ToString();			
			}

			if(param.PresenceProfilesOnUserInactivity.Contains(userConfig.AwayDefaultPattern.ToString())){
				param.PresenceProfileOnUserInactivity = userConfig.AwayDefaultPattern.ToString();
			}

			param.SetInactiveAfter = userConfig.AwayAutoMinutes;
			param.SetInactiveWhenConsoleLocked = (userConfig.AwayFlags & AUPAwayFlags.PresenceOnConsoleLock) != 0;
			param.CompatibilityEnabled = (template.ResetFlags & AUPTemplateResetFlags.CompatibilityEnabled) != 0;

			// Either of the two delete bits makes the option read as true; on save both bits are
			// set together.
			param.DeleteUserCreatedProfiles = (template.ResetFlags & (AUPTemplateResetFlags.DeleteCreated | AUPTemplateResetFlags.DeleteCustomized)) != 0;
			param.ResetUserChanges = (template.ResetFlags & AUPTemplateResetFlags.SetDefaults) != 0;
		}
		
		/// <summary>
		/// Writes the edited parameter back into the template. It rebuilds the admin patterns,
		/// updates the policy and status activity, builds a fresh user config with read-only and
		/// defaults masks, and resets the template's reset flags. It also changes some forwarding
		/// fields on the parameter's profiles as it normalizes them.
		/// </summary>
		protected void InitSettingsFromParam(CFGTemplatePresence param, AUPUserPresenceTemplateSerial template){
			// The user config starts empty instead of from the stored one, so any setting not
			// assigned below ends up at the fresh object's value.
			AUPUserConfig userConfig = new AUPUserConfig(AUPVersion.Version1, AUPUserConfigData.None);
			AUPUserConfigData defaults = AUPUserConfigData.None;
			AUPUserConfigData readOnly = AUPUserConfigData.None;

			template.Description = param.Description;
			template.GuidTemplateContainer = param.GuidTemplateContainer;
			template.Name = param.Name;

			// Existing admin patterns are removed first; afterwards the template holds exactly the
			// profiles in param.AdminPatterns, under their own GUIDs.
			template.AdminPatterns.Clear();
		
			foreach(CFGTemplatePresencePresenceProfile profile in param.AdminPatterns){
				ATGuid guid = ATGuid.Parse(profile.Id);
				AUPAppointmentPattern pattern = new AUPAppointmentPattern(guid);
				// The profile's mask is kept as the starting point; only the call-forwarding
				// read-only bit and the IM auto read-only bit are adjusted below.
				AUPAppointmentPatternData patternMask = (AUPAppointmentPatternData) (profile.ReadOnlyMask);
			
				pattern.Active = profile.Active;
				pattern.Name = profile.Name;
				pattern.StatusGuid = ATGuid.Parse(profile.AppointmentStatusGuid);
		
				if(profile.CallForwardingDefaultsMode == CFGTemplatePresence.DefaultsModes.ReadOnly){
					patternMask |= AUPAppointmentPatternData.CallForwardingReadOnly;
				} else{
					patternMask &= ~AUPAppointmentPatternData.CallForwardingReadOnly;
				}
                
				AUPCallForwarding forwarding = new AUPCallForwarding();

				// With the "off" template flag set, an empty number and a type that needs a
				// target, the type becomes "no_change". For example, fwd_all with number "" is
				// saved as no_change. The profile object itself is changed too.
				if(profile.CallForwardingNumberTemplateOff && profile.CallForwardingNumber == "" && profile.CallForwardingType != "busy" && profile.CallForwardingType != "no_change" && profile.CallForwardingType != "off"){
					profile.CallForwardingType = "no_change";
				}

				// With the "off" template flag set, a number paired with busy, no_change or off is
				// dropped, since those types use no target number.
				if(profile.CallForwardingNumberTemplateOff && profile.CallForwardingNumber != ""){
					if(profile.CallForwardingType == "busy" || profile.CallForwardingType == "no_change" || profile.CallForwardingType == "off"){
						profile.CallForwardingNumber = "";
					}
				}
				
				forwarding.Enabled = profile.CallForwardingEnabled;
				forwarding.ForwardingNumber = profile.CallForwardingNumber;
				forwarding.ForwardingType = profile.CallForwardingType;
				
				// The checks run in order, so if several template flags are set the last one wins:
				// VoicemailPrivate over VoicemailCompany over Private over Mobile. With none set,
				// the template stays None.
				forwarding.ForwardingNumberTemplate = AUPNumberTemplate.None;

				if(profile.CallForwardingNumberTemplateMobile) {
					forwarding.ForwardingNumberTemplate = AUPNumberTemplate.Mobile;
				}
				
				if(profile.CallForwardingNumberTemplatePrivate) {
					forwarding.ForwardingNumberTemplate = AUPNumberTemplate.Private;
				}
				
				if(profile.CallForwardingNumberTemplateVoicemailCompany) {
					forwarding.ForwardingNumberTemplate = AUPNumberTemplate.VoicemailCompany;
				}
				
				if(profile.CallForwardingNumberTemplateVoicemailPrivate) {
					forwarding.ForwardingNumberTemplate = AUPNumberTemplate.VoicemailPrivate;
				}
				
				pattern.SetData(forwarding);

				// The IM auto read-only bit is always cleared, whatever the profile's mask held.
				patternMask &= ~AUPAppointmentPatternData.IMAutoReadOnly;
				
				AUPTeamStatusText teamStatus = new AUPTeamStatusText();

				// Team status is always saved as enabled; only its text comes from the profile.
				teamStatus.Enabled = true;
				teamStatus.Value = profile.TeamStatusText;
				
				pattern.SetData(teamStatus);

				// The mask is applied after both data items are attached, and the pattern is added
				// to the template only after that.
				AUPAppointmentPattern.SetReadonlyMask(pattern, patternMask);
				
				template.AdminPatterns.Add(pattern);
			}

			if(param.AllowAddProfileTemplates){
				template.Policy &= ~AUPPolicy.NoProfileTemplatesAdd;
			} else{
				template.Policy |= AUPPolicy.NoProfileTemplatesAdd;
			}

			// Only the Active flag of each status is written back. Entries whose GUID lookup
			// yields null are skipped; all other status fields stay as stored.
			foreach(CFGTemplatePresenceAppointmentStatus state in param.AppointmentStatusList){	
				AUPAppointmentStatus status = template.AppointmentStatusList[ATGuid.Parse(state.StatusGuid)];

				if(status != null){
					status.Active = state.Active;
				}
			}

			userConfig.GroupWareAutoEnabled = param.AutomaticCalendarSyncEnabled;
			userConfig.GroupWareDefaultPattern = ATGuid.Parse(param.DefaultProfileTemplate);
			userConfig.GroupWareSyncDays = param.SyncPrefetch;
			userConfig.GroupWareSyncMethodeByServer = param.SyncCalendarModeByServer;
			// Office 365 local sync is chosen only for client-side mode with the option allowed.
			// The selected Graph app's details are copied when one is chosen. Otherwise the sync
			// type depends on server mode, and every Office 365 app field is cleared to an empty
			// string.
			if(!param.SyncCalendarModeByServer && param.AllowClientSideOffice365Sync)
			{
				userConfig.GroupWareLocalSyncType = AUPGroupWareLocalSyncType.Office365;
				CFGGraphApp selectedapp = param.SelectedGraphApplicationForOffice365;
				if(selectedapp != null)
				{
					userConfig.GroupWareOutlook365AppId = selectedapp.AppId;
					userConfig.GroupWareOutlook365AppName = selectedapp.Displayname;
					userConfig.GroupWareOutlook365ClientSecret = selectedapp.ClientSecret;
					userConfig.GroupWareOutlook365Tenant = selectedapp.Tenant;
					userConfig.GroupWareOutlook365RedirectUrl = selectedapp.AuthorizationRedirectUrl;
				}
			}
			else
			{
				userConfig.GroupWareLocalSyncType = param.SyncCalendarModeByServer ? AUPGroupWareLocalSyncType.Outlook : AUPGroupWareLocalSyncType.Window;
				userConfig.GroupWareOutlook365AppId = string.Empty;
				userConfig.GroupWareOutlook365AppName = string.Empty;
				userConfig.GroupWareOutlook365ClientSecret = string.Empty;
				userConfig.GroupWareOutlook365Tenant = string.Empty;
				userConfig.GroupWareOutlook365RedirectUrl = string.Empty;
			}
				
			userConfig.SkypeForBusinessPresenceSyncOneWay = !param.SkypeForBusinessPresenceSyncBidirectional;
			// Server-side Skype sync is saved only when the parameter also reports Skype presence
			// sync as enabled.
			userConfig.SkypeForBusinessPresenceSyncMethodByServer = param.SkypeForBusinessPresenceSyncMethodByServer && param.IsPresenceSyncSkypeEnabled;
			// Falls back step by step: None when no-sync is chosen, otherwise
			// TelephoneAndAvailablity when that option is set, otherwise TelephoneCall. Teams
			// below follows the same order.
			userConfig.SkypeForBusinessSyncType = (param.NoSyncPresenceWithSkype ? AUPSkypeForBusinessSyncType.None : (param.SyncByTelephoneAndPresenceStatus ? AUPSkypeForBusinessSyncType.TelephoneAndAvailablity :AUPSkypeForBusinessSyncType.TelephoneCall));

			userConfig.MsTeamsRememberAccount = param.MsTeamsRememberAccount;
			userConfig.MsTeamsSyncType = (param.MsTeamsNoSync ? AUPMsTeamsSyncType.None : (param.MsTeamsSyncByTelephoneAndPresenceStatus ? AUPMsTeamsSyncType.TelephoneAndAvailablity : AUPMsTeamsSyncType.TelephoneCall));

			// The flags are rebuilt from zero. "Category or status" overwrites "category" when
			// both options are true, and the ignore and no-subject bits are added afterwards.
			userConfig.GroupWareFlags = 0;
			
			if(param.SyncAppointmentsByCategory){
				userConfig.GroupWareFlags = GroupWareFlagsWith;
			}

			if(param.SyncAppointmentsByCategoryOrStatus){
				userConfig.GroupWareFlags = GroupWareFlagsAll;
			}
			
			if(param.AlwaysUseDefaultProfileTemplate){
				userConfig.GroupWareFlags |= GroupWareFlagsIgnore;
			}

			if(!param.UseSubjectAsTeamInfo){
				userConfig.GroupWareFlags |= GroupWareFlagsNoSubject;
			}
			
			// Both modes add the bit to defaults, but only ReadOnly adds it to the read-only mask.
			// For example, calendar ReadOnly with all others UserSettable gives all six bits in
			// defaults but only GroupWareAutoReadOnly in readOnly. Any other mode value adds
			// neither.
			switch(param.AutomaticCalendarSyncDefaultsMode){
				case CFGTemplatePresence.DefaultsModes.UserSettable:
					defaults |= AUPUserConfigData.GroupWareAutoReadOnly;
					break;
				case CFGTemplatePresence.DefaultsModes.ReadOnly:
					defaults |= AUPUserConfigData.GroupWareAutoReadOnly;
					readOnly |= AUPUserConfigData.GroupWareAutoReadOnly;
					break;
			}

			switch(param.AutomaticActivationOnAppQuitDefaultsMode){
				case CFGTemplatePresence.DefaultsModes.UserSettable:
					defaults |= AUPUserConfigData.SignedOffAutoReadOnly;
					break;
				case CFGTemplatePresence.DefaultsModes.ReadOnly:
					defaults |= AUPUserConfigData.SignedOffAutoReadOnly;
					readOnly |= AUPUserConfigData.SignedOffAutoReadOnly;
					break;
			}

			switch(param.AutomaticActivationOnAppStartDefaultsMode){
				case CFGTemplatePresence.DefaultsModes.UserSettable:
					defaults |= AUPUserConfigData.SignedOnAutoReadOnly;
					break;
				case CFGTemplatePresence.DefaultsModes.ReadOnly:
					defaults |= AUPUserConfigData.SignedOnAutoReadOnly;
					readOnly |= AUPUserConfigData.SignedOnAutoReadOnly;
					break;
			}

			switch(param.AutomaticActivationOnUserInactivityDefaultsMode){
				case CFGTemplatePresence.DefaultsModes.UserSettable:
					defaults |= AUPUserConfigData.AwayAutoReadOnly;
					break;
				case CFGTemplatePresence.DefaultsModes.ReadOnly:
					defaults |= AUPUserConfigData.AwayAutoReadOnly;
					readOnly |= AUPUserConfigData.AwayAutoReadOnly;
					break;
			}

			switch(param.AutomaticSkypePresenceSyncDefaultsMode){
				case CFGTemplatePresence.DefaultsModes.UserSettable:
					defaults |= AUPUserConfigData.SkypeForBusinessSyncReadOnly;
					break;
				case CFGTemplatePresence.DefaultsModes.ReadOnly:
					defaults |= AUPUserConfigData.SkypeForBusinessSyncReadOnly;
					readOnly |= AUPUserConfigData.SkypeForBusinessSyncReadOnly;
					break;
			}

			switch(param.AutomaticMsTeamsPresenceSyncDefaultsMode){
				case CFGTemplatePresence.DefaultsModes.UserSettable:
					defaults |= AUPUserConfigData.MsTeamsSyncReadOnly;
					break;
				case CFGTemplatePresence.DefaultsModes.ReadOnly:
					defaults |= AUPUserConfigData.MsTeamsSyncReadOnly;
					readOnly |= AUPUserConfigData.MsTeamsSyncReadOnly;
					break;
			}

			userConfig.AwayAutoEnabled = param.AutomaticPresenceProfileActivationOnUserInactivity;
			userConfig.AwayAutoMinutes = param.SetInactiveAfter;
			userConfig.AwayDefaultPattern = ATGuid.Parse(param.PresenceProfileOnUserInactivity);

			// AwayFlags is assigned whole, so any away bits other than PresenceOnConsoleLock are
			// not kept.
			if(param.SetInactiveWhenConsoleLocked){
				userConfig.AwayFlags = AUPAwayFlags.PresenceOnConsoleLock;
			} else{
				userConfig.AwayFlags = 0;
			}

			userConfig.SignedOffAutoEnabled = param.AutomaticPresenceProfileActivationOnAppQuit;
			userConfig.SignedOffDefaultPattern = ATGuid.Parse(param.PresenceProfileOnAppQuit);
			userConfig.SignedOnAutoEnabled = param.AutomaticPresenceProfileActivationOnAppStart;
			userConfig.SignedOnDefaultPattern = ATGuid.Parse(param.PresenceProfileOnAppStart);

			// The read-only mask gathered from the six switches is applied to the config before it
			// is stored with the defaults mask.
			AUPUserConfig.SetReadonlyMask(userConfig, readOnly);
			
			// Reset flags start from NoChange on every save, so only the options currently set
			// survive; the two delete bits are always set or left out together.
			template.ResetFlags = AUPTemplateResetFlags.NoChange;

			if(param.DeleteUserCreatedProfiles){
				template.ResetFlags |= (AUPTemplateResetFlags.DeleteCreated | AUPTemplateResetFlags.DeleteCustomized);
			}

			if(param.ResetUserChanges){
				template.ResetFlags |= AUPTemplateResetFlags.SetDefaults;
			}
			
			if(param.CompatibilityEnabled){
				template.ResetFlags |= AUPTemplateResetFlags.CompatibilityEnabled;
			}

			// Stores the new config together with the defaults mask collected above, replacing the
			// template's previous user config.
			template.SetUserConfig(userConfig, defaults);
		}

		#endregion // IConfigTemplateAction implementation
	}
}
