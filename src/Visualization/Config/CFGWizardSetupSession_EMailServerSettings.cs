/*
 * Holds the wizard's answers for an external mail server, with the SMTP credentials and the
 * encryption mode each stored beside a boolean flag for them.
 */
using System;
using CALBEREL.Atlas.MessageStore;

namespace CALBEREL.Atlas.Visualization.Config
{
	/// <summary>
	/// Configuration wizard: the external mail server
	/// </summary>
	[Serializable]
	public class CFGWizardSetupSession_EMailServerSettings
	{
		public bool UseExternalEMailserver { get; set; }

		public string ExternalEMailserver { get; set; }

		/// <summary>
		/// Kept as text, so nothing here checks that it is a number.
		/// </summary>
		public string ExternalEMailserverPort { get; set; }

		public bool SMTPAuthenticate { get; set; }

		public string SMTPUserName { get; set; }

		public string SMTPPassword { get; set; }

		public bool SMTPEncryption { get; set; }

		public MessageStoreCltDefines.SMTPEncryptionModes SMTPEncryptionMode { get; set; }
	}
}
