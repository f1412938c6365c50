/*
 * Container-level variant of the FMC configuration action. It shares the dialog parameter and
 * display name with the per-user action, but is flagged IsContainerAction and marked as a global
 * resource action.
 */
using System;
using System.Security;
using CALBEREL.Atlas.Telephony.Config;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;

using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Config.Base;
using ResX = CALBEREL.Atlas.Config.Base.ResX;

namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
  [ATVisualActionType(ActionType = ATVisualActionTypes.Custom, IsContainerAction = true)]
  internal class ActionUserFMCConfigurationMultiple : ActionBaseFMCConfiguration
  {
    internal ActionUserFMCConfigurationMultiple()
        : base()
    {
    }

    public override string ActionID
    // ------------------------------
    {
      get { return ("User.ActionIdFMCConfigurationMultiple"); }
    }

    public override string DisplayName
    // -------------------------------- 
    {
      get { return (ResX.Ids_MenuActionUserFMCConfigurationResources(CALBEREL.Atlas.Config.Base.ResX.Ids_Config_AnyDeviceSoftphone)); }
    }

    public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
    // -----------------------------------------------------------------------------------------------------------
    {
      // Built directly from ActionID and DisplayName without the base helper, so no object type is
      // passed in.
      ATVisualActionInfo _actionInfo = new ATVisualActionInfo(this.ActionID, this.DisplayName);
      _actionInfo.AddProperty("DisplayStyle", ATVisualServices.EnDisplayStyle.Dialog);

      // Hidden unless the WebRtcFeature installation feature is present, the same rule as the
      // per-user action.
      if (!CALBEREL.Atlas.Config.ATInstallation.HasFeature(ATInstallationFeatures.WebRtcFeature))
      {
        _actionInfo.AddProperty("Hidden", true);
      }

      // Set on every info object, whether or not Hidden was added.
      _actionInfo.AddProperty("Action.Global.Resource", true);

      return (_actionInfo);
    }
  }
}
