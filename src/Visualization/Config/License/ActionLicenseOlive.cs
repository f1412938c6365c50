/*
 * Supplies the server hardware ID for online licensing. GetParameter reads the ID from the license
 * configuration and wraps it in a CFGLicenseOlive, while Execute changes nothing and reports
 * success. Like the add-package action, it is hidden on every object type except the license
 * package container.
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
			// No server-side work is done; the result is OK whatever parameter is passed in.
			return new ATVisualActionResultOk();
		}

		public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
		{
			ATVisualActionInfo visualActionInfo = new ATVisualActionInfo(ActionID, DisplayName);
			// Only the license package container shows this action; every other object type gets
			// the Hidden property.
			if(a_objectType != "Licenses.Container.LicensePackage")
			{
				visualActionInfo.AddProperty("Hidden", true);
			}
			return visualActionInfo;
		}

		public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
		{
			string hardwareId = null;
			// Errors while reading the hardware ID are logged and swallowed, so the returned
			// parameter then holds a null ID.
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
}
