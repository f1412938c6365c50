/*
 * Hidden action that checks an uploaded license package. It passes the file bytes and file name
 * from the parameter to ATLicenseServices.CheckLicensePackage, stores the outcome in CheckResult
 * and returns that same parameter in the ok result. A security exception is returned with the text
 * from GetExceptionMessage, and any other exception with its Message; neither is logged here.
 * Per-call action logging is switched off by the attribute.
 */
using CALBEREL.Atlas;
using CALBEREL.Atlas.License;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Config.Base;

namespace CALBEREL.Atlas.Visualization.Config.License
{
  [ATVisualActionType(ActionType = ATVisualActionTypes.CreationMarker)]
  [ATVisualActionLogging(LoggingEnabled=false)] // frequently called by client
  class ActionLicenseCheckPackage : ATVisualAction
  {
    /// <summary>
    /// create instance
    /// </summary>
    internal ActionLicenseCheckPackage() { }


    /// <summary>
    /// <see cref="ATVisualAction.ActionID"/>
    /// </summary>
    public override string ActionID
    {
      get { return "Action.License.CheckPackage"; }
    }

    /// <summary>
    /// <see cref="ATVisualAction.DisplayName"/>
    /// </summary>
    public override string DisplayName
    {
      get { return string.Empty; }
    }

    /// <summary>
    /// <see cref="ATVisualAction.Execute"/>
    /// </summary>
    public override IATVisualActionResult Execute(string a_containerID,  string a_objectID, IATVisualParamObject a_param)
    {
      // The "as" cast yields null for any other parameter type instead of throwing.
      CFGLicensePackageParm lpp = a_param as CFGLicensePackageParm;

      try
      {
        // With no usable parameter, no check runs and the ok result carries null.
        if (lpp != null)
        {
          // The result is written into the caller's own parameter object, so the client reads it
          // from the returned parameter.
          lpp.CheckResult = ATLicenseServices.CheckLicensePackage(lpp.LicenseFileBytes, lpp.LicenseFileName);
        }
      }
      catch (ATSecurityException se)
      {
        return new ATVisualActionResultError(new ATVisualParamObjectError(se.GetExceptionMessage()));
      }
      catch (System.Exception e)
      {
        return new ATVisualActionResultError(new ATVisualParamObjectError(e.Message));
      }

      return new ATVisualActionResultOk(lpp);
    }

    /// <summary>
    /// <see cref="ATVisualAction.GetActionInfo"/> (SYNCHR) 
    /// </summary>
    public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
    {
      ATVisualActionInfo info = new ATVisualActionInfo(ActionID, DisplayName);
      // Hidden keeps the action out of menus; the client calls it directly by its ActionID.
      info.AddProperty("Hidden", true);
      return info;
    }

    /// <summary>
    /// <see cref="ATVisualAction.GetParameter"/>
    /// </summary>
    public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
    {
      return null;
    }

  }
}
