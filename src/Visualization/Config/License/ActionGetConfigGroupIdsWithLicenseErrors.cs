/*
 * Reports the config groups that have license errors. GetParameter asks the license configuration
 * for the affected group IDs and looks each one up in the branch manager to choose its key. It
 * maps that key to the group's path and returns the map inside a CFGLicensesValidInformationParam.
 * The attributes disable logging and require no authorization, and GetActionInfo marks the action
 * hidden.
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
			// Stays null when the license configuration or the branch manager is unavailable, and
			// is passed on to the result that way.
			Dictionary<ATGuid, string> containingBranchIdsWithLicenseErrors = null;
			IATLicenseConfiguration2 lc = null;

			if ((lc = CALBEREL.Atlas.Config.Base.License.LicenseConfiguration) != null)
			{
				IATBranchManager branchManager = null;
				if ((branchManager = Branch.BranchManager) != null)
				{
					// ToDictionary needs distinct keys. If two reported groups both fall back to
					// the same branch, it throws ArgumentException here.
					containingBranchIdsWithLicenseErrors = lc.GetConfigGroupIdsWithLicenseErrors()
						.ToDictionary((ATGuid c) =>
						{
							ATConfigGroup cg = branchManager.ConfigGroupQuery(c);
							// A group without a ConfigGroupDefault is keyed by its branch, and the
							// others are keyed by their own GUID. For example, group G in branch B
							// with no default yields key B and value GetPath(G).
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
			// Together with the empty DisplayName, this marks the action as one that is not
			// offered for display.
			visualActionInfo.AddProperty("Hidden", true);
			return visualActionInfo;
		}
		#endregion

	}
}
