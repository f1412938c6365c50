namespace CALBEREL.Atlas.Config
{
	/// <summary>
	/// Feste IDs des Konfigurationsmoduls
	/// </summary>
	public static class FixedIds
	{
		public const string ModuleIdConfigModule = "ConfigModule";
	}
}
