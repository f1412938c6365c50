using System;

namespace CALBEREL.Atlas.Visualization.Config
{
	/// <summary>
	/// Configuration wizard: users from Active Directory and the XMPP domain
	/// </summary>
	[Serializable]
	public class CFGWizardSetupSession_ADSettings
	{
		/// <summary>
		/// Set from the server's default by the wizard constructor; it may be null.
		/// </summary>
		public string XmppDomain { get; set; }

		/// <summary>
		/// Create the AD connector and take over the users right away
		/// </summary>
		public bool CreateUsersFromActiveDirectoryNow { get; set; }

		/// <summary>
		/// Create the AD connector, but take over the users later
		/// </summary>
		public bool CreateUsersFromActiveDirectoryLater { get; set; }
	}
}
