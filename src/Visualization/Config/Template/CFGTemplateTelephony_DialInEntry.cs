using System;

namespace CALBEREL.Atlas.Visualization.Config.Template
{
	/// <summary>
	/// A dial-in number of a conference gateway in one language
	/// </summary>
	[Serializable]
	public class CFGTemplateTelephony_DialInEntry : ATVisualParamObject
	{
		#region Constructors

		/// <param name="a_language">Code of the language (two letters)</param>
		/// <param name="a_languageDisplayName">Display name of the language</param>
		/// <param name="a_number">The dial-in number, formatted for reading</param>
		public CFGTemplateTelephony_DialInEntry(string a_language, string a_languageDisplayName, string a_number)
		{
			// All three values are fixed after construction and stored unchecked. Number keeps its
			// display formatting.
			Language = a_language;
			LanguageDisplayName = a_languageDisplayName;
			Number = a_number;
		}
		#endregion

		#region Public Properties

		public string Language { get; private set; }

		public string LanguageDisplayName { get; private set; }

		public string Number { get; private set; }
		#endregion
	}
}
