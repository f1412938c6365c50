namespace CALBEREL.Atlas.Config
{
	/// <summary>
	/// Fixed IDs of the config module
	/// </summary>
	public static class FixedIds
	{
		/// <summary>
		/// ResourceExplorer builds its data version key from this same literal, so both must stay
		/// equal.
		/// </summary>
		public const string ModuleIdConfigModule = "ConfigModule";
	}
}
