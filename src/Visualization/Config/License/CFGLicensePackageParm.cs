using System;

namespace CALBEREL.Atlas.Visualization.Config.License
{
	/// <summary>
	/// Parameter eines Lizenzpakets (Hinzufügen, Prüfen)
	/// </summary>
	[Serializable]
	public class CFGLicensePackageParm : ATVisualParamObject
	{
		#region Constructor //////////////////////////////////////////////////////////////////////////////

		public CFGLicensePackageParm(string a_hardwareID)
		{
			// Only the hardware ID is set here. The file name, contents, check result and license
			// number stay null until filled.
			HardwareID = a_hardwareID;
		}
		#endregion
		#region Properties ///////////////////////////////////////////////////////////////////////////////

		/// <summary>
		/// Hardware-ID des Servers, an die ein Lizenzpaket gebunden ist
		/// </summary>
		public string HardwareID { get; set; }

		/// <summary>
		/// Name der Lizenzdatei
		/// </summary>
		public string LicenseFileName { get; set; }

		/// <summary>
		/// Inhalt der Lizenzdatei als XML
		/// </summary>
		public string LicenseXml { get; set; }

		/// <summary>
		/// Inhalt der Lizenzdatei (zum Prüfen)
		/// </summary>
		public byte[] LicenseFileBytes { get; set; }

		/// <summary>
		/// Ergebnis der Prüfung des Lizenzpakets
		/// </summary>
		public string CheckResult { get; set; }

		/// <summary>
		/// Lizenznummer des Pakets
		/// </summary>
		public string LicenseNumber { get; set; }

		/// <summary>
		/// Feld "FileName" des Dialogs: der Name der Lizenzdatei
		/// </summary>
		public string FileName
		{
			// FileName and LicenseFileName share one value, so setting either one changes both.
			get { return LicenseFileName; }
			set { LicenseFileName = value; }
		}

		/// <summary>
		/// Feld "LicenseXmlStream" des Dialogs: der Inhalt der Lizenzdatei
		/// </summary>
		public string LicenseXmlStream
		{
			// LicenseXmlStream and LicenseXml share one string value. It is not a stream, despite
			// the name.
			get { return LicenseXml; }
			set { LicenseXml = value; }
		}
		#endregion
	}
}
