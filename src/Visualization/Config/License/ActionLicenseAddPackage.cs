/*
 * Adds an uploaded license package and then asks the branch manager to reload licenses.
 * GetParameter returns a CFGLicensePackageParm that carries the server hardware ID and registers
 * the dialog fields FileName and LicenseXmlStream. Those properties write through to
 * LicenseFileName and LicenseXml, which Execute reads back and passes to AddLicensePackage from
 * the statically imported ATLicenseServices. The action is shown only on the license package
 * container.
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
				// The cast throws InvalidCastException for any other parameter type; the catch
				// below turns that, like any failure while adding or reloading, into a logged
				// error result carrying the exception message.
				CFGLicensePackageParm licensePackageParm = (CFGLicensePackageParm)a_param;
				AddLicensePackage(licensePackageParm.LicenseFileName, licensePackageParm.LicenseXml);
				// The object registered under the user manager name is used only if it implements
				// IATBranchManager; otherwise the package is added but no reload is requested
				// here.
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

			// Hides the action on every object type except the license package container.
			if (a_objectType != "Licenses.Container.LicensePackage")
			{
				visualActionInfo.AddProperty("Hidden", true);
			}

			return visualActionInfo;
		}

		public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
		{
			string hardwareID = null;
			// A failing hardware ID lookup is only logged, and the parameter is still returned
			// with a null HardwareID.
			try
			{
				hardwareID = CALBEREL.Atlas.Config.Base.License.LicenseConfiguration.GetHardwareId();
			}
			catch (Exception ex)
			{
				CALBEREL.Atlas.Config.LogConfig.Generic.LOG_ERROR("ActionLicenseAddPackage.GetParameter", ex);
			}
			CFGLicensePackageParm licensePackageParm = new CFGLicensePackageParm(hardwareID);

			// The field names must match the FileName and LicenseXmlStream properties of
			// CFGLicensePackageParm, which forward to the LicenseFileName and LicenseXml values
			// that Execute uses.
			licensePackageParm.SetParameterInfo(new ATVisualParameterInfo("FileName", 
				ResX.Ids_LabelLicenseFile, true));
			licensePackageParm.SetParameterInfo(new ATVisualParameterInfo("LicenseXmlStream", string.Empty, true));

			return licensePackageParm;
		}
		#endregion

	}
}
