/*
 * Deletes several selected Graph apps in one pool call. Execute reads the selected IDs from a
 * multi-select parameter, converts each to a Guid and passes the whole array to RemoveApps. Any
 * failure, including a wrong parameter type, becomes an error result. The logging attribute
 * switches action logging off.
 */
using System;
using System.Linq;

using CALBEREL.Atlas.Visualization;

using CALBEREL.Atlas.EfDataModel;
using CALBEREL.Atlas.GraphAppPool;

using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Visualization.Config;

namespace CALBEREL.Atlas.Visualization.Config.Graph
{
  [ATVisualActionLogging(LoggingEnabled = false)]
  [ATVisualActionType(ActionType = ATVisualActionTypes.Delete)]
  internal class ActionGraphAppDeleteMultiple : ATVisualAction
  //===========================================================
  {
    internal ActionGraphAppDeleteMultiple() : base()
    {}

    public override string ActionID
    {
      get { return ("Graph.App.Container.ActionIdDeleteMultiple"); }
    }

    public override string DisplayName
    {
      get { return (ResX.Ids_ActionGraphAppDelete); }
    }

    public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
    // ---------------------------------------------------------------------------------------------------------------
    {
      try
      {
        IGraphAppPool graphAppPool;

        if ((graphAppPool = ATObjectFactory.Instance.Resolve<IGraphAppPool>(true).Interface) != null)
        {
          // The cast throws if a_param is null or not an ATVisualParamObjectMultiSelect. ToArray
          // converts every ID before RemoveApps is called, so one malformed ID, for example the
          // second of three, aborts the call and no app is passed to RemoveApps.
          graphAppPool.RemoveApps(((ATVisualParamObjectMultiSelect)a_param).ObjectGuids.Select(g => new Guid(g)).ToArray());
        }
      }
      catch (ATSecurityException cc)
      //----------------------------
      {
        // Security failures use GetExceptionMessage, and all other exceptions fall to the next
        // clause and use Message.
        return (new ATVisualActionResultError(new ATVisualParamObjectError(cc.GetExceptionMessage())));
      }
      catch (Exception cc)
      // ------------------
      {
        return (new ATVisualActionResultError(new ATVisualParamObjectError(cc.Message)));
      }

      return (new ATVisualActionResultOk());
    }

    public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
    //-----------------------------------------------------------------------------------------------------------
    {
      ATVisualActionInfo _actionInfo = new ATVisualActionInfo(this.ActionID, this.DisplayName);
      // Uses the plural confirm text and adds "Action.Global.Resource". Unlike the single delete,
      // it sets no DisplayStyle.
      _actionInfo.AddProperty("ConfirmText", ResX.Ids_ActionGraphAppDeleteConfirmMultiple);
      _actionInfo.AddProperty("Action.Global.Resource", true);

      return (_actionInfo);
    }

    public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
    //---------------------------------------------------------------------------------------
    {
      // Nothing is prepared here, because the selection arrives in a_param when Execute runs.
      return (null);
    }
  }
}
