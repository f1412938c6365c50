/*
 * Deletes one Graph app from the app pool. Execute turns the selected object ID into a Guid and
 * asks the resolved IGraphAppPool to remove it. GetActionInfo describes a confirmed dialog action,
 * and GetParameter supplies no parameter object. Failures inside Execute come back as error
 * results, not as thrown exceptions.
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
  [ATVisualActionType(ActionType = ATVisualActionTypes.Delete)]
  internal class ActionGraphAppDelete : ATVisualAction
  //===================================================
  {
    internal ActionGraphAppDelete() : base() 
    {}

    public override string ActionID
    {
      get { return ("Graph.App.ActionIdDelete"); }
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

        // When the factory yields no pool, the removal is skipped and the method still falls
        // through to an Ok result.
        if ((graphAppPool = ATObjectFactory.Instance.Resolve<IGraphAppPool>(true).Interface) != null)
        {
          // new Guid throws on a null or malformed ID, and the general catch below turns that into
          // an error result carrying the exception's Message.
          graphAppPool.RemoveApp(new Guid(a_objectID));
        }
      }
      catch (ATSecurityException cc)
      //----------------------------
      {
        // Security failures keep their own text through GetExceptionMessage. This clause must stay
        // above the general Exception clause, which would otherwise swallow them.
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
      _actionInfo.AddProperty("ConfirmText", ResX.Ids_ActionGraphAppDeleteConfirm);
      _actionInfo.AddProperty("DisplayStyle", ATVisualServices.EnDisplayStyle.Dialog);

      return (_actionInfo);
    }

    public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
    //---------------------------------------------------------------------------------------
    {
      // The object ID that Execute receives is all a single deletion needs.
      return (null);
    }
  }
}
