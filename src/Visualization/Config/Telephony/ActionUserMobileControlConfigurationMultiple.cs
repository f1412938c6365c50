/*
 * Container-level mobile control configuration action, flagged IsContainerAction and marked as a
 * global resource action. It is hidden by the same config file switch as the per-user action.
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
  internal class ActionUserMobileControlConfigurationMultiple : ActionBaseMobileControlConfiguration
  {
    internal ActionUserMobileControlConfigurationMultiple()
        : base()
    {
    }

    public override string ActionID
    {
      get { return ("User.ActionIdMobileControlConfigurationMultiple"); }
    }

    public override string DisplayName
    {
      get { return (ResX.Ids_MenuActionUserMobileControlConfigurationResources); }
    }

    public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
    // -----------------------------------------------------------------------------------------------------------
    {
      // Built directly from ActionID and DisplayName, so it gets no object type and, unlike the
      // per-user action, no Group property.
      ATVisualActionInfo _actionInfo = new ATVisualActionInfo(this.ActionID, this.DisplayName);
      _actionInfo.AddProperty("DisplayStyle", ATVisualServices.EnDisplayStyle.Dialog);
      _actionInfo.AddProperty("Action.Global.Resource", true);

      // Hidden is added after the global resource flag, so both properties are present when the
      // switch is off.
      if (!CALBEREL.Atlas.Config.ATConfigFile.MobileControlConfigurationEnabled)
      {
        _actionInfo.AddProperty("Hidden", true);
      }
      return (_actionInfo);
    }
  }
}
