namespace CALBEREL.Atlas.Visualization.Config.Template {

	/// <summary>
	/// Namen der Vorlagenteile und Felder, die die Vorlagen-Aktionen nennen.
	/// </summary>
	public static partial class Literals {
		/// <summary>
		/// Template part name that the template actions compare as a plain string.
		/// </summary>
		public const string Presence = "Presence";
	}
}
