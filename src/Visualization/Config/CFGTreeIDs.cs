/*
 * Keeps action IDs as shared constants so each place that names one of these actions uses
 * identical text; each value is its constant's name with dots in place of underscores.
 */
namespace CALBEREL.Atlas.Visualization.Config
{
	/// <summary>
	/// IDs der Aktionen im Konfigurationsbaum, die mehrere Stellen kennen müssen
	/// </summary>
	public static class CFGTreeIDs
	{
		#region Lizenzen

		/// <summary>
		/// Const values are copied into every assembly that uses them at build time, so changing
		/// one needs those assemblies rebuilt.
		/// </summary>
		public const string Action_License_AddPackage = "Action.License.AddPackage";
		public const string Action_License_Olive = "Action.License.Olive";
		public const string Action_License_GetConfigGroupIdsWithLicenseErrors = "Action.License.GetConfigGroupIdsWithLicenseErrors";
		public const string Action_License_GetLicensesValidInformation = "Action.License.GetLicensesValidInformation";

		#endregion
		#region Teams-Gruppen

		public const string Teams_Group_Container_ActionIdNewWorkgroup = "Teams.Group.Container.ActionIdNewWorkgroup";
		public const string Teams_Group_Container_ActionIdNewMonitoringGroup = "Teams.Group.Container.ActionIdNewMonitoringGroup";
		public const string Teams_Group_Container_ActionIdWarnings = "Teams.Group.Container.ActionIdWarnings";
		public const string Teams_Group_ActionIdProperties = "Teams.Group.ActionIdProperties";

		#endregion
	}
}
