/*
 * Collects license validity data for the client and returns it as one
 * CFGLicensesValidInformationParam from GetParameter. The license configuration supplies the
 * installed package texts, the software assurance state and the config groups with license errors;
 * the branch manager maps each of those groups to a key. The VDir configuration supplies license
 * warnings, and the rows of GetLicensesValidInformation supply the smallest validity. When the
 * VDir configuration or the branch manager is missing, the matching dictionary stays null and ends
 * up empty in the parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.License;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Container;
using System.Data;
using System.ComponentModel;
using CALBEREL.Atlas.VDir;
using static CALBEREL.Atlas.License.ATLicenseServices;

namespace CALBEREL.Atlas.Visualization.Config.License
{
	using Branch = CALBEREL.Atlas.Config.Base.Branch;
	using ConfigGroup = CALBEREL.Atlas.Config.Base.ConfigGroup;
	/// <summary>
	/// Vorbelegung wo clientseitig notwendig:
	/// liefert eine Dictionary mit den ConfigGroups/Branches, die Lizenzfehler haben
	/// liefert kleinste Validity (int.MaxValue, wenn nicht vorhanden)
	/// liefert ein DataSet, welches alle Eigenschaften des LicenseValidzustands detailliert enthält
	/// </summary>
	[ATVisualActionLogging(LoggingEnabled = false)]
	[ATVisualActionType(ActionType = ATVisualActionTypes.IdParameter,
		ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.NeedsNothing)]
	class ActionGetLicensesValidInformation : ATVisualAction
	{
		#region Constructor //////////////////////////////////////////////////////////////////////////////

		internal ActionGetLicensesValidInformation() : base() { }
		#endregion
		#region Properties ///////////////////////////////////////////////////////////////////////////////

		public override string ActionID
		{
			get { return CFGTreeIDs.Action_License_GetLicensesValidInformation; }
		}
		public override string DisplayName
		{
			get { return String.Empty; }
		}
		#endregion
		#region Methoden /////////////////////////////////////////////////////////////////////////////////

		public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
		{
			Dictionary<ATGuid, string> containingBranchIdsWithLicenseErrors = null;
			// Stays Int32.MaxValue when the validity table has no rows; the parameter reads that
			// value as "no validity present".
			int wiki = Int32.MaxValue;
			ATLicensePackage installedLicensePackage = null;
			Dictionary<ATGuid, Dictionary<string, VDLicenseWarning>> warningsPerConfigGroup = null;
			ATSoftwareAssuranceInfo sfInfo = null;
			string languageToSend = Language.GetUserLanguage();


			IATLicenseConfiguration2 lc = null;
			if ((lc = CALBEREL.Atlas.Config.Base.License.LicenseConfiguration) != null)
			{
				installedLicensePackage = lc.GetInstalledLicensePackage();
				sfInfo = lc.GetSoftwareAssuranceDate();
				IATBranchManager branchManager = null;
				if ((branchManager = CALBEREL.Atlas.Config.Base.Branch.BranchManager) != null)
				{
					// Keys each config group with license errors by its branch guid when the group
					// has no ConfigGroupDefault, otherwise by the group's own guid; the value is
					// always the path of the group itself. ToDictionary throws ArgumentException
					// if two groups resolve to the same key, e.g. two groups of one branch that
					// both lack a default.
					containingBranchIdsWithLicenseErrors = lc.GetConfigGroupIdsWithLicenseErrors()
						.ToDictionary((ATGuid c) =>
						{
							ATConfigGroup cg = branchManager.ConfigGroupQuery(c);
							if (cg.ConfigGroupDefault == null)
							{
								//immer den BranchId-Check
								return cg.GuidBranch; 
							}
							return cg.ObjectGuid;
						}, (ATGuid c) => ConfigGroup.GetPath(c));
				}
			}
			IVDConfig vDirConfig = null;
			if ((vDirConfig = CALBEREL.Atlas.Config.Base.VDir.VDConfig) != null)
			{
				warningsPerConfigGroup = CALBEREL.Atlas.Config.Base.VDir.VDConfig.GetLicenseWarning();
			}

			DataSet dsValidInformation = GetLicensesValidInformation();
			// An empty filter selects every row, and the sort puts the smallest Validity first;
			// e.g. rows with 30, 5 and 90 give 5.
			DataRow[] rows = dsValidInformation.Tables[0].Select(String.Empty, "Validity ASC");

			if (rows.Length > 0)
			{
				wiki = (int)rows[0]["Validity"];
			}


			// Only the language "de" selects the German texts; every other user language gets the
			// English ones. Warnings of all config groups are flattened and keyed by warning name,
			// so a name that occurs in two groups makes ToDictionary throw.
			return new CFGLicensesValidInformationParam(containingBranchIdsWithLicenseErrors, wiki,
				dsValidInformation,
				languageToSend.Equals("de") ? installedLicensePackage.InfoTextDE : installedLicensePackage.InfoTextEN,
				languageToSend.Equals("de") ? installedLicensePackage.WarningTextDE : installedLicensePackage.WarningTextEN,
				sfInfo == null ? Up2DateOptions.NoAssurance : sfInfo.Up2DateValidity,
				sfInfo?.Date,
				warningsPerConfigGroup == null ? new Dictionary<string, string>() : warningsPerConfigGroup.SelectMany(i => i.Value.Values).OrderBy(i => i.Name).ToDictionary(i => i.Name, v => v.InfoText.Value));
		}

		/// <summary>
		/// Marks the action hidden for every object type.
		/// </summary>
		public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
		{
			ATVisualActionInfo visualActionInfo = new ATVisualActionInfo(ActionID, DisplayName);
			visualActionInfo.AddProperty("Hidden", true);
			return visualActionInfo;
		}
		#endregion

	}
}
