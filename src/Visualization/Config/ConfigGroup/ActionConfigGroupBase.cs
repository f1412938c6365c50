/*
 * Converts a config group into the parameter object used by the config group actions, and converts
 * that object back. InitParamFromConfigGroup copies names and guids, works out each function's
 * state with GetFunctionType, and sets the label and visibility of every field.
 * InitConfigGroupFromParam reads each function state back by reflection and rebuilds the Functions
 * and FunctionsIndividual lists. Both methods use the same fourteen function keys, which must also
 * match the "Function" + key properties of CFGConfigGroup and the "Ids_WorkstationFunction" + key
 * ResX properties, so adding a function means updating all of them.
 */
using System;
using System.Linq;
using System.Reflection;

using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Template;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;

namespace CALBEREL.Atlas.Visualization.Config.ConfigGroup
{
	/// <summary>
	/// Base class for all config group actions.
	/// </summary>
	internal abstract class ActionConfigGroupBase : ActionBase
	{
		#region Init parameters

		/// <summary>
		/// Initializes a parameter object from an instance of ATConfigGroup.
		/// </summary>
		protected void InitParamFromConfigGroup(ATBranch branch, ATConfigGroup configGroup, CFGConfigGroup param)
		{
			param.BranchName = branch.Name;
			param.Description = configGroup.Description;
			// Each function state comes from the group's FunctionsAllowed, Functions,
			// FunctionsIndividual and FunctionsDefaultGroup lists, as GetFunctionType combines
			// them.
			param.FunctionAnnouncement = GetFunctionType(configGroup, "Announcement");
			param.FunctionClient = GetFunctionType(configGroup, "Client");
			param.FunctionCollaboration = GetFunctionType(configGroup, "Collaboration");
			param.FunctionContactList = GetFunctionType(configGroup, "ContactList");
			param.FunctionFax = GetFunctionType(configGroup, "Fax");
			param.FunctionInstantMessaging = GetFunctionType(configGroup, "InstantMessaging");
			param.FunctionLanguage = GetFunctionType(configGroup, "Language");
			param.FunctionMobileControl = GetFunctionType(configGroup, "MobileControl");
			param.FunctionPasswordComplexity = GetFunctionType(configGroup, "PasswordComplexity");
			param.FunctionPresence = GetFunctionType(configGroup, "Presence");
			param.FunctionSms = GetFunctionType(configGroup, "Sms");
			param.FunctionTelephony = GetFunctionType(configGroup, "Telephony");
			param.FunctionVoicemail = GetFunctionType(configGroup, "Voicemail");
			param.FunctionFederation = GetFunctionType(configGroup, "Federation");
			param.GuidAnnouncement = configGroup.GuidAnnouncement;
			param.GuidClient = configGroup.GuidClient;
			param.GuidCollaboration = configGroup.GuidCollaboration;
			param.GuidContactList = configGroup.GuidContactList;
			param.GuidFax = configGroup.GuidFax;
			param.GuidInstantMessaging = configGroup.GuidInstantMessaging;
			param.GuidLanguage = configGroup.GuidLanguage;
			param.GuidMobileControl = configGroup.GuidMobileControl;
			param.GuidPasswordComplexity = configGroup.GuidPasswordComplexity;
			param.GuidPresence = configGroup.GuidPresence;
			param.GuidSms = configGroup.GuidSms;
			param.GuidTelephony = configGroup.GuidTelephony;
			param.GuidTemplateContainer = configGroup.GuidTemplateContainer;
			param.GuidVoicemail = configGroup.GuidVoicemail;
			param.GuidFederation = configGroup.GuidFederation;
			// Id holds the guid as a string, and InitConfigGroupFromParam compares it with the
			// empty guid's string to decide whether the group is new.
			param.Id = configGroup.ObjectGuid.ToString();
			param.Name = configGroup.Name;
			// IsDefault is true only when this group's guid equals the branch's default config
			// group guid.
			param.IsDefault = configGroup.ObjectGuid.Equals(branch.GuidConfigGroupDefault);

			// Builds a lookup from function key to label and base visibility. The label is read by
			// reflection from the static ResX property "Ids_WorkstationFunction" + key, matched
			// case-insensitively, so every key needs such a property. Functions the group does not
			// allow are shown read-only instead of editable.
			var functions = new[] { "Announcement", "Client", "Collaboration", "ContactList", "Fax", "InstantMessaging", "Language", "MobileControl", "PasswordComplexity", "Presence", "Sms", "Telephony", "Voicemail", "Federation" }.Select(
				f => new
				{
					Key = f,
					Label = (string)typeof(ResX).GetProperty("Ids_WorkstationFunction" + f, BindingFlags.IgnoreCase | BindingFlags.Static | BindingFlags.Public | BindingFlags.GetProperty).GetValue(null),
					VisualInfo = configGroup.FunctionsAllowed.Contains(f) ? ATVisualServices.EnVisualInfo.Visible : ATVisualServices.EnVisualInfo.ReadOnly
				}).ToDictionary(i => i.Key);

			// Missing installation features hide their fields whatever the group allows, which
			// overrides the base visibility from the lookup.
			bool hasFax = ATInstallation.HasFeature(ATInstallationFeatures.Fax);
			bool hasSms = ATInstallation.HasFeature(ATInstallationFeatures.Sms);
			bool hasVoicemail = ATInstallation.HasFeature(ATInstallationFeatures.Voicemail);

			param.SetParameterInfo(new ATVisualParameterInfo("Description", ResX.Ids_Description, false, string.Empty));
			// Announcement depends on the voicemail feature, because no announcement feature is
			// checked.
			param.SetParameterInfo(new ATVisualParameterInfo("FunctionAnnouncement", functions["Announcement"].Label, true, string.Empty) { VisualInfo = hasVoicemail ? functions["Announcement"].VisualInfo : ATVisualServices.EnVisualInfo.Hidden });
			param.SetParameterInfo(new ATVisualParameterInfo("FunctionClient", functions["Client"].Label, true, string.Empty) { VisualInfo = functions["Client"].VisualInfo });
			param.SetParameterInfo(new ATVisualParameterInfo("FunctionCollaboration", functions["Collaboration"].Label, true, string.Empty) { VisualInfo = functions["Collaboration"].VisualInfo });
			param.SetParameterInfo(new ATVisualParameterInfo("FunctionContactList", functions["ContactList"].Label, true, string.Empty) { VisualInfo = functions["ContactList"].VisualInfo });
			param.SetParameterInfo(new ATVisualParameterInfo("FunctionFax", functions["Fax"].Label, true, string.Empty) { VisualInfo = hasFax ? functions["Fax"].VisualInfo : ATVisualServices.EnVisualInfo.Hidden });
			param.SetParameterInfo(new ATVisualParameterInfo("FunctionInstantMessaging", functions["InstantMessaging"].Label, true, string.Empty) { VisualInfo = functions["InstantMessaging"].VisualInfo });
			param.SetParameterInfo(new ATVisualParameterInfo("FunctionLanguage", functions["Language"].Label, true, string.Empty) { VisualInfo = functions["Language"].VisualInfo });
			// MobileControl and Federation are switched by config file settings rather than by
			// installation features.
			param.SetParameterInfo(new ATVisualParameterInfo("FunctionMobileControl", functions["MobileControl"].Label, true, string.Empty) { VisualInfo = ATConfigFile.MobileControlConfigurationEnabled ? functions["MobileControl"].VisualInfo : ATVisualServices.EnVisualInfo.Hidden });
			param.SetParameterInfo(new ATVisualParameterInfo("FunctionPasswordComplexity", functions["PasswordComplexity"].Label, true, string.Empty) { VisualInfo = functions["PasswordComplexity"].VisualInfo });
			param.SetParameterInfo(new ATVisualParameterInfo("FunctionPresence", functions["Presence"].Label, true, string.Empty) { VisualInfo = functions["Presence"].VisualInfo });
			param.SetParameterInfo(new ATVisualParameterInfo("FunctionSms", functions["Sms"].Label, true, string.Empty) { VisualInfo = hasSms ? functions["Sms"].VisualInfo : ATVisualServices.EnVisualInfo.Hidden });
			param.SetParameterInfo(new ATVisualParameterInfo("FunctionTelephony", functions["Telephony"].Label, true, string.Empty) { VisualInfo = functions["Telephony"].VisualInfo });
			param.SetParameterInfo(new ATVisualParameterInfo("FunctionVoicemail", functions["Voicemail"].Label, true, string.Empty) { VisualInfo = hasVoicemail ? functions["Voicemail"].VisualInfo : ATVisualServices.EnVisualInfo.Hidden });
			param.SetParameterInfo(new ATVisualParameterInfo("FunctionFederation", functions["Federation"].Label, true, string.Empty) { VisualInfo = ATConfigFile.IsFederationActivated ? functions["Federation"].VisualInfo : ATVisualServices.EnVisualInfo.Hidden });
			param.SetParameterInfo(new ATVisualParameterInfo("Name", ResX.Ids_Name, true, string.Empty));
		}

		/// <summary>
		/// Initializes an instance of ATConfigGroup from a parameters object.
		/// </summary>
		protected void InitConfigGroupFromParam(ATConfigGroup configGroup, CFGConfigGroup param)
		{
			// Reads each Function<Key> property of param by reflection and clears the Customized
			// flag, so only the base state is compared below; for example, Individual | Customized
			// becomes Individual.
			var functions = new[] { "Announcement", "Client", "Collaboration", "ContactList", "Fax", "InstantMessaging", "Language", "MobileControl", "PasswordComplexity", "Presence", "Sms", "Telephony", "Voicemail", "Federation" }.Select(
				f => new
				{
					Key = f,
					Function = (ATTemplateFunctionTypes)typeof(CFGConfigGroup).GetProperty("Function" + f, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty).GetValue(param) & ~ATTemplateFunctionTypes.Customized
				}).ToList();

			configGroup.Description = param.Description;
			// Enabled and Individual keys go into Functions, only Individual keys go into
			// FunctionsIndividual, and Disabled or None keys go into neither. For example, Fax
			// Individual, Sms Disabled and Telephony Enabled give Functions [Fax, Telephony] and
			// FunctionsIndividual [Fax], in the key array's order. FunctionsAllowed and
			// FunctionsDefaultGroup are not written here.
			configGroup.Functions = functions.Where(f => f.Function == ATTemplateFunctionTypes.Individual || f.Function == ATTemplateFunctionTypes.Enabled).Select(f => f.Key).ToList();
			configGroup.FunctionsIndividual = functions.Where(f => f.Function == ATTemplateFunctionTypes.Individual).Select(f => f.Key).ToList();
			configGroup.Name = param.Name;

			// An Id equal to the empty guid's string marks a new group, which gets a fresh guid;
			// otherwise the configGroup keeps the ObjectGuid it already has.
			if (param.Id.Equals(ATGuid.EmptyGuid().ToString()))
			{
				configGroup.ObjectGuid = ATGuid.NewGuid();
			}
		}

		/// <summary>
		/// Determines how a function is set in a config group.
		/// </summary>
		private static ATTemplateFunctionTypes GetFunctionType(ATConfigGroup configGroup, string function)
		{
			// A function that is not allowed returns None and never gets the Customized flag.
			if (!configGroup.FunctionsAllowed.Contains(function))
			{
				return ATTemplateFunctionTypes.None;
			}

			// An allowed function is Disabled if it is absent from Functions, Individual if it is
			// also in FunctionsIndividual, and Enabled otherwise.
			ATTemplateFunctionTypes type = !configGroup.Functions.Contains(function)
				? ATTemplateFunctionTypes.Disabled
				: configGroup.FunctionsIndividual.Contains(function) ? ATTemplateFunctionTypes.Individual : ATTemplateFunctionTypes.Enabled;

			// Customized marks a difference from the default group; for example, an allowed
			// function that is in Functions, is not individual and is absent from
			// FunctionsDefaultGroup yields Enabled | Customized.
			if (!configGroup.FunctionsDefaultGroup.Contains(function))
			{
				type |= ATTemplateFunctionTypes.Customized;
			}

			return type;
		}

		#endregion
	}
}
