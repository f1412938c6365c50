using System;
using CALBEREL.Atlas.Template;

namespace CALBEREL.Atlas.Visualization.Config.ConfigGroup
{
	/// <summary>
	/// Parameters of a config group (new, properties): name, description, per function the setting
	/// (off, on, per user; None if the branch locks it) and the template the group uses for it
	/// </summary>
	[Serializable]
	public class CFGConfigGroup : ATVisualParamObject
	{
		#region public attributes

		/// <summary>
		/// The GUID of the config group; the empty GUID for a new group
		/// </summary>
		public string Id { get; set; } = ATGuid.EmptyGuid().ToString();

		/// <summary>
		/// Name and Description are the only fields that ActionConfigGroupProperties saves.
		/// </summary>
		public string Name { get; set; }

		public string Description { get; set; }

		/// <summary>
		/// The name of the branch the group belongs to
		/// </summary>
		public string BranchName { get; set; }

		/// <summary>
		/// The group is the default config group of its branch
		/// </summary>
		public bool IsDefault { get; set; }

		#endregion public attributes

		#region functions

		/// <summary>
		/// One setting per function. Each FunctionX here is paired with the GuidX of the same name
		/// below.
		/// </summary>
		public ATTemplateFunctionTypes FunctionAnnouncement { get; set; }

		public ATTemplateFunctionTypes FunctionClient { get; set; }

		public ATTemplateFunctionTypes FunctionCollaboration { get; set; }

		public ATTemplateFunctionTypes FunctionContactList { get; set; }

		public ATTemplateFunctionTypes FunctionFax { get; set; }

		public ATTemplateFunctionTypes FunctionFederation { get; set; }

		public ATTemplateFunctionTypes FunctionInstantMessaging { get; set; }

		public ATTemplateFunctionTypes FunctionLanguage { get; set; }

		public ATTemplateFunctionTypes FunctionMobileControl { get; set; }

		public ATTemplateFunctionTypes FunctionPasswordComplexity { get; set; }

		public ATTemplateFunctionTypes FunctionPresence { get; set; }

		public ATTemplateFunctionTypes FunctionSms { get; set; }

		public ATTemplateFunctionTypes FunctionTelephony { get; set; }

		public ATTemplateFunctionTypes FunctionVoicemail { get; set; }

		#endregion functions

		#region templates

		/// <summary>
		/// The template used for each function. ActionConfigGroupNew overwrites all of these after
		/// a create with the values the branch manager assigned.
		/// </summary>
		public ATGuid GuidAnnouncement { get; set; }

		public ATGuid GuidClient { get; set; }

		public ATGuid GuidCollaboration { get; set; }

		public ATGuid GuidContactList { get; set; }

		public ATGuid GuidFax { get; set; }

		public ATGuid GuidFederation { get; set; }

		public ATGuid GuidInstantMessaging { get; set; }

		public ATGuid GuidLanguage { get; set; }

		public ATGuid GuidMobileControl { get; set; }

		public ATGuid GuidPasswordComplexity { get; set; }

		public ATGuid GuidPresence { get; set; }

		public ATGuid GuidSms { get; set; }

		public ATGuid GuidTelephony { get; set; }

		public ATGuid GuidVoicemail { get; set; }

		/// <summary>
		/// The group's template container
		/// </summary>
		public ATGuid GuidTemplateContainer { get; set; }

		#endregion templates
	}
}
