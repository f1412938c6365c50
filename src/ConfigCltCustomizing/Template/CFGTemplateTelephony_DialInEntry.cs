using System;

namespace CALBEREL.Atlas.Visualization.Config.Template
{
	/// <summary>
	/// Eine Einwahlnummer eines Konferenz-Gateways in einer Sprache
	/// </summary>
	[Serializable]
	public class CFGTemplateTelephony_DialInEntry : ATVisualParamObject
	{
		#region Constructors

		/// <param name="a_language">Kürzel der Sprache (zwei Buchstaben)</param>
		/// <param name="a_languageDisplayName">Anzeigename der Sprache</param>
		/// <param name="a_number">Die Einwahlnummer, lesbar formatiert</param>
		public CFGTemplateTelephony_DialInEntry(string a_language, string a_languageDisplayName, string a_number)
		{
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
