using System;

namespace CALBEREL.Atlas.Visualization.Config
{
	/// <summary>
	/// Konfigurationsassistent: Benutzer aus dem Active Directory und die XMPP-Domäne
	/// </summary>
	[Serializable]
	public class CFGWizardSetupSession_ADSettings
	{
		public string XmppDomain { get; set; }

		/// <summary>
		/// Den AD-Connector anlegen und die Benutzer gleich übernehmen
		/// </summary>
		public bool CreateUsersFromActiveDirectoryNow { get; set; }

		/// <summary>
		/// Den AD-Connector anlegen, die Benutzer aber erst später übernehmen
		/// </summary>
		public bool CreateUsersFromActiveDirectoryLater { get; set; }
	}
}
