using System;
using CALBEREL.Atlas.Template;

namespace CALBEREL.Atlas.Visualization.Config.ConfigGroup
{
	/// <summary>
	/// Parameter einer Konfigurationsgruppe (Neu, Eigenschaften): Name, Beschreibung, je Funktion die Einstellung
	/// (aus, ein, benutzerindividuell; None, wenn der Standort sie sperrt) und die Vorlage, die die Gruppe dafür nutzt
	/// </summary>
	[Serializable]
	public class CFGConfigGroup : ATVisualParamObject
	{
		#region public attributes

		/// <summary>
		/// Die GUID der Konfigurationsgruppe; die leere GUID bei einer neuen Gruppe
		/// </summary>
		public string Id { get; set; } = ATGuid.EmptyGuid().ToString();

		public string Name { get; set; }

		public string Description { get; set; }

		/// <summary>
		/// Der Name des Standorts, zu dem die Gruppe gehört
		/// </summary>
		public string BranchName { get; set; }

		/// <summary>
		/// Die Gruppe ist die Standard-Konfigurationsgruppe ihres Standorts
		/// </summary>
		public bool IsDefault { get; set; }

		#endregion public attributes

		#region functions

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
		/// Der Vorlagen-Container der Gruppe
		/// </summary>
		public ATGuid GuidTemplateContainer { get; set; }

		#endregion templates
	}
}
