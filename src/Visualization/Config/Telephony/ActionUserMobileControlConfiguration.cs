/*
 * Per-user mobile control configuration action, shown as a dialog in the GroupUserAdvanced group.
 * It is hidden when mobile control configuration is disabled in the config file.
 */
using System.Security;
using CALBEREL.Atlas.Telephony.Config;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;

using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Config.Base;
using ResX = CALBEREL.Atlas.Config.Base.ResX;

namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
  [ATVisualActionType(ActionType = ATVisualActionTypes.Custom)]
  internal class ActionUserMobileControlConfiguration : ActionBaseMobileControlConfiguration
  {
    internal ActionUserMobileControlConfiguration()
        : base()
    {
    }

    public override string ActionID
    {
      get { return ("User.ActionIdMobileControlConfiguration"); }
    }

    public override string DisplayName
    {
      get { return (ResX.Ids_MenuActionUserMobileControlConfigurationResources); }
    }

    public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
    // -----------------------------------------------------------------------------------------------------------
    {
      // Built through the base helper from the requested object type and User.ObjectType, unlike
      // the container variant.
      ATVisualActionInfo _actionInfo = base.BuildVisualActionInfo(a_objectType, "User.ObjectType");
      _actionInfo.AddProperty("DisplayStyle", ATVisualServices.EnDisplayStyle.Dialog);
      _actionInfo.AddProperty("Group", "GroupUserAdvanced");

      // The switch is read on every call, so a change affects the next request for action info.
      if (!CALBEREL.Atlas.Config.ATConfigFile.MobileControlConfigurationEnabled)
      {
        _actionInfo.AddProperty("Hidden", true);
      }

      return (_actionInfo);
    }
  }
}
