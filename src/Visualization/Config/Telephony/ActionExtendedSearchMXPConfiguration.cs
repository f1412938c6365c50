/*
 * Registers a hidden action under the fixed ID "ExtendedSearch.ActionIdMobileControlConfiguration"
 * with an empty display name. Its remaining behaviour is inherited from
 * ActionBaseMobileControlConfiguration.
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
  internal class ActionExtendedSearchMXPConfiguration : ActionBaseMobileControlConfiguration
  {
    internal ActionExtendedSearchMXPConfiguration()
        : base()
    {
    }

    public override string ActionID
    {
      // The literal ID says MobileControl, although the class name uses MXP.
      get { return ("ExtendedSearch.ActionIdMobileControlConfiguration"); }
    }

    public override string DisplayName
    {
      get { return (string.Empty); }
    }

    public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
    // -----------------------------------------------------------------------------------------------------------
    {
      ATVisualActionInfo _actionInfo = new ATVisualActionInfo(this.ActionID, this.DisplayName);
      // The Hidden flag keeps this action invisible in the list while it remains callable through
      // its ID.
      _actionInfo.AddProperty("Hidden", true);

      return (_actionInfo);
    }
  }
}
