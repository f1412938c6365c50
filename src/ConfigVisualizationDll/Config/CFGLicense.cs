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
	/// liefert eine Dictionary mit den ConfigGroups/Branches, die Lizenzfehler haben
	/// </summary>
	[ATVisualActionLogging(LoggingEnabled = false)]
	[ATVisualActionType(ActionType = ATVisualActionTypes.IdParameter,
		ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.NeedsNothing)]
	class ActionGetConfigGroupIdsWithLicenseErrors : ATVisualAction
	{
		#region Constructor //////////////////////////////////////////////////////////////////////////////

		internal ActionGetConfigGroupIdsWithLicenseErrors() : base() { }
		#endregion
		#region Properties ///////////////////////////////////////////////////////////////////////////////

		public override string ActionID
		{
			get { return CFGTreeIDs.Action_License_GetConfigGroupIdsWithLicenseErrors; }
		}
		public override string DisplayName
		{
			get { return String.Empty;  }
		}
		#endregion
		#region Methoden /////////////////////////////////////////////////////////////////////////////////

		public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
		{
			Dictionary<ATGuid, string> containingBranchIdsWithLicenseErrors = null;
			IATLicenseConfiguration2 lc = null;

			if ((lc = CALBEREL.Atlas.Config.Base.License.LicenseConfiguration) != null)
			{
				IATBranchManager branchManager = null;
				if ((branchManager = Branch.BranchManager) != null)
				{
					containingBranchIdsWithLicenseErrors = lc.GetConfigGroupIdsWithLicenseErrors()
						.ToDictionary((ATGuid c) =>
						{
							ATConfigGroup cg = branchManager.ConfigGroupQuery(c);
							if (cg.ConfigGroupDefault == null)
							{
								//immer den branchIdcheck
								return cg.GuidBranch;
							}
							return cg.ObjectGuid;
						}, (ATGuid c) => ConfigGroup.GetPath(c));
				}
			}
			return new CFGLicensesValidInformationParam(containingBranchIdsWithLicenseErrors);
		}

		public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
		{
			ATVisualActionInfo visualActionInfo = new ATVisualActionInfo(ActionID, DisplayName);
			visualActionInfo.AddProperty("Hidden", true);
			return visualActionInfo;
		}
		#endregion

	}
	/// <summary>
	/// GetLicenseInfo:
	/// liefert die HardwareID
	/// </summary>
	[ATVisualActionType(ActionType = ATVisualActionTypes.IdInvokeLicenseOlive,
		ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.NeedsNothing, IsContainerAction = true)]
	class ActionLicenseOlive : ATVisualAction
	{
		#region Constructor //////////////////////////////////////////////////////////////////////////////

		internal ActionLicenseOlive() : base() { }
		#endregion
		#region Properties ///////////////////////////////////////////////////////////////////////////////

		public override string ActionID
		{
			get { return CFGTreeIDs.Action_License_Olive; }
		}
		public override string DisplayName
		{
			get { return ResX.Ids_ActionLicenseOlive; }
		}
		#endregion
		#region Methoden /////////////////////////////////////////////////////////////////////////////////

		public override IATVisualActionResult Execute(string a_containerID,
			string a_objectID, IATVisualParamObject a_param)
		{
			return new ATVisualActionResultOk();
		}

		public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
		{
			ATVisualActionInfo visualActionInfo = new ATVisualActionInfo(ActionID, DisplayName);
			if(a_objectType != "Licenses.Container.LicensePackage")
			{
				visualActionInfo.AddProperty("Hidden", true);
			}
			return visualActionInfo;
		}

		public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
		{
			string hardwareId = null;
			try
			{				
				hardwareId = CALBEREL.Atlas.Config.Base.License.LicenseConfiguration.GetHardwareId();				
			}
			catch(Exception ex)
			{
				CALBEREL.Atlas.Config.LogConfig.Generic.LOG_ERROR("ActionLicenseOlive.GetParameter", ex);
			}
			CFGLicenseOlive l = new CFGLicenseOlive(hardwareId);
			return l;
		}
		#endregion

	}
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
			DataRow[] rows = dsValidInformation.Tables[0].Select(String.Empty, "Validity ASC");

			if (rows.Length > 0)
			{
				wiki = (int)rows[0]["Validity"];
			}


			return new CFGLicensesValidInformationParam(containingBranchIdsWithLicenseErrors, wiki,
				dsValidInformation,
				languageToSend.Equals("de") ? installedLicensePackage.InfoTextDE : installedLicensePackage.InfoTextEN,
				languageToSend.Equals("de") ? installedLicensePackage.WarningTextDE : installedLicensePackage.WarningTextEN,
				sfInfo == null ? Up2DateOptions.NoAssurance : sfInfo.Up2DateValidity,
				sfInfo?.Date,
				warningsPerConfigGroup == null ? new Dictionary<string, string>() : warningsPerConfigGroup.SelectMany(i => i.Value.Values).OrderBy(i => i.Name).ToDictionary(i => i.Name, v => v.InfoText.Value));
		}

		public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
		{
			ATVisualActionInfo visualActionInfo = new ATVisualActionInfo(ActionID, DisplayName);
			visualActionInfo.AddProperty("Hidden", true);
			return visualActionInfo;
		}
		#endregion

	}

	/// <summary>
	/// fügt ein Lizenzpaket hinzu und lädt die Lizenzen neu
	/// </summary>
	[ATVisualActionType(ActionType = ATVisualActionTypes.IdInvokeLicenseAddPackage,
		ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.NeedsNothing, IsContainerAction = true)]
	class ActionLicenseAddPackage : ATVisualAction
	{
		#region Constructor //////////////////////////////////////////////////////////////////////////////

		internal ActionLicenseAddPackage() : base() { }
		#endregion
		#region Properties ///////////////////////////////////////////////////////////////////////////////

		public override string ActionID
		{
			get { return CFGTreeIDs.Action_License_AddPackage; }
		}
		public override string DisplayName
		{
			get { return ResX.Ids_ActionLicenseAddPackage; }
		}
		#endregion
		#region Methoden /////////////////////////////////////////////////////////////////////////////////

		public override IATVisualActionResult Execute(string a_containerID,
			string a_objectID, IATVisualParamObject a_param)
		{
			try
			{
				CFGLicensePackageParm licensePackageParm = (CFGLicensePackageParm)a_param;
				AddLicensePackage(licensePackageParm.LicenseFileName, licensePackageParm.LicenseXml);
				IATBranchManager m_BranchManager = ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameUserManager) as IATBranchManager;
				if (m_BranchManager != null)
				{
					m_BranchManager.LicenseReload();
				}
				
				return new ATVisualActionResultOk();
			}
			catch(Exception ex)
			{
				CALBEREL.Atlas.Config.LogConfig.Generic.LOG_ERROR("ActionLicenseAddPackage.Execute", ex);
				return new ATVisualActionResultError(new ATVisualParamObjectError(ex.Message));
			}
		}

		public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
		{
			ATVisualActionInfo visualActionInfo = new ATVisualActionInfo(ActionID, DisplayName);

			if (a_objectType != "Licenses.Container.LicensePackage")
			{
				visualActionInfo.AddProperty("Hidden", true);
			}

			return visualActionInfo;
		}

		public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
		{
			string hardwareID = null;
			try
			{
				hardwareID = CALBEREL.Atlas.Config.Base.License.LicenseConfiguration.GetHardwareId();
			}
			catch (Exception ex)
			{
				CALBEREL.Atlas.Config.LogConfig.Generic.LOG_ERROR("ActionLicenseAddPackage.GetParameter", ex);
			}
			CFGLicensePackageParm licensePackageParm = new CFGLicensePackageParm(hardwareID);

			licensePackageParm.SetParameterInfo(new ATVisualParameterInfo("FileName", 
				ResX.Ids_LabelLicenseFile, true));
			licensePackageParm.SetParameterInfo(new ATVisualParameterInfo("LicenseXmlStream", string.Empty, true));

			return licensePackageParm;
		}
		#endregion

	}
}
