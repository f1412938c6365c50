using System;
using System.Collections.Generic;
using System.Data;
using CALBEREL.Atlas.License;

namespace CALBEREL.Atlas.Visualization.Config.License
{
	/// <summary>
	/// Gültigkeit der Lizenzen: Konfigurationsgruppen/Standorte mit Lizenzfehlern, kleinste Gültigkeit,
	/// Details je Lizenz, Texte des Lizenzpakets, Software-Assurance und Lizenzwarnungen der virtuellen Verzeichnisse
	/// </summary>
	[Serializable]
	public class CFGLicensesValidInformationParam : ATVisualParamObject
	{
		#region Constructor //////////////////////////////////////////////////////////////////////////////

		/// <summary>
		/// Without further data, Validity is Int32.MaxValue and software assurance is NoAssurance.
		/// ValidInformation, both texts and Up2DateDate stay null.
		/// </summary>
		public CFGLicensesValidInformationParam(Dictionary<ATGuid, string> a_configGroupIdsWithLicenseErrors)
		{
			ConfigGroupIdsWithLicenseErrors = a_configGroupIdsWithLicenseErrors ?? new Dictionary<ATGuid, string>();
			// Int32.MaxValue means no validity is known. Any real number of remaining days is
			// smaller than it.
			Validity = Int32.MaxValue;
			Up2DateValidity = Up2DateOptions.NoAssurance;
			VDirLicenseWarnings = new Dictionary<string, string>();
		}

		/// <summary>
		/// The chained constructor sets the defaults first, then this body overwrites them. Null
		/// maps still become empty ones.
		/// </summary>
		public CFGLicensesValidInformationParam(Dictionary<ATGuid, string> a_configGroupIdsWithLicenseErrors, int a_validity,
			DataSet a_validInformation, string a_infoText, string a_warningText, Up2DateOptions a_up2DateValidity,
			DateTime? a_up2DateDate, Dictionary<string, string> a_vDirLicenseWarnings)
			: this(a_configGroupIdsWithLicenseErrors)
		{
			Validity = a_validity;
			ValidInformation = a_validInformation;
			InfoText = a_infoText;
			WarningText = a_warningText;
			Up2DateValidity = a_up2DateValidity;
			Up2DateDate = a_up2DateDate;
			// A null map becomes empty, so both dictionaries are non-null after either
			// constructor.
			VDirLicenseWarnings = a_vDirLicenseWarnings ?? new Dictionary<string, string>();
		}
		#endregion
		#region Properties ///////////////////////////////////////////////////////////////////////////////

		/// <summary>
		/// Konfigurationsgruppen (bzw. Standorte für deren Standardgruppe) mit Lizenzfehlern und ihr Pfad
		/// </summary>
		public Dictionary<ATGuid, string> ConfigGroupIdsWithLicenseErrors { get; set; }

		/// <summary>
		/// Kleinste verbleibende Gültigkeit in Tagen (Int32.MaxValue, wenn keine vorhanden)
		/// </summary>
		public int Validity { get; set; }

		/// <summary>
		/// Details der Gültigkeit je Lizenz
		/// </summary>
		public DataSet ValidInformation { get; set; }

		/// <summary>
		/// Infotext des installierten Lizenzpakets in der Sprache des Clients
		/// </summary>
		public string InfoText { get; set; }

		/// <summary>
		/// Warntext des installierten Lizenzpakets in der Sprache des Clients
		/// </summary>
		public string WarningText { get; set; }

		/// <summary>
		/// Zustand der Software-Assurance
		/// </summary>
		public Up2DateOptions Up2DateValidity { get; set; }

		/// <summary>
		/// Ende der Software-Assurance (null, wenn keine vorhanden)
		/// </summary>
		public DateTime? Up2DateDate { get; set; }

		/// <summary>
		/// Lizenzwarnungen der virtuellen Verzeichnisse: Name und Text
		/// </summary>
		public Dictionary<string, string> VDirLicenseWarnings { get; set; }
		#endregion
	}
}
