/*
 * Delete action that removes the installed license package through
 * ATLicenseServices.RemoveLicensePackage. It takes no parameter, and the object and container ids
 * are not used. A security exception is returned with its GetExceptionMessage text. Any other
 * ATException is logged and returned with its Message. Exceptions of other types are not caught
 * here and pass to the caller. GetActionInfo hides the action for every object type except
 * "Licenses.LicensePackage", where it adds a confirmation text instead.
 */
using CALBEREL.Atlas;
using CALBEREL.Atlas.License;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Config.Base;

namespace CALBEREL.Atlas.Visualization.Config.License
{
  [ATVisualActionType(ActionType = ATVisualActionTypes.DeleteMarker)]
  class ActionLicenseRemovePackage : ATVisualAction
  {
    /// <summary>
    /// create instance
    /// </summary>
    internal ActionLicenseRemovePackage() { }


    /// <summary>
    /// <see cref="ATVisualAction.ActionID"/>
    /// </summary>
    public override string ActionID
    {
      get { return "Action.License.RemovePackage"; }
    }

    /// <summary>
    /// <see cref="ATVisualAction.DisplayName"/>
    /// </summary>
    public override string DisplayName
    {
      get { return ResX.Ids_ActionLicenseRemovePackage; }
    }

    /// <summary>
    /// <see cref="ATVisualAction.GetParameter"/>
    /// </summary>
    public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
    {
      return null;
    }

    /// <summary>
    /// <see cref="ATVisualAction.Execute"/>
    /// </summary>
    public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
    {
      try
      {
        // This removes the one installed package and needs no id.
        ATLicenseServices.RemoveLicensePackage();
        return new ATVisualActionResultOk();
      }
      catch(ATSecurityException se)
      {
        string errMsg = se.GetExceptionMessage();
        ATVisualParamObjectError errPar = new ATVisualParamObjectError(errMsg);
        return new ATVisualActionResultError(errPar);
      }
      catch(ATException e)
      {
        CALBEREL.Atlas.Config.LogConfig.Generic.LOG_ERROR("ActionLicenseRemovePackage.Execute", e);
        return new ATVisualActionResultError(new ATVisualParamObjectError(e.Message));
      }
    }

    /// <summary>
    /// <see cref="ATVisualAction.GetActionInfo"/> (SYNCHR) 
    /// </summary>
    public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
    {
      ATVisualActionInfo info = new ATVisualActionInfo(ActionID, DisplayName);

      // The comparison is exact and case-sensitive, so any other type string hides the action.
      if(a_objectType != "Licenses.LicensePackage")
      {
        info.AddProperty("Hidden", true);
      }
      else
        info.AddProperty("ConfirmText", ResX.Ids_ConfirmDeleteLicensePackage);
      return info;
    }
  }
}
