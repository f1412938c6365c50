/*
 * Creates a Graph app from dialog input. GetParameter prepares a CFGGraphApp from a fresh
 * EfGraphApp through the base class's InitParamFromApp, and the client fills it in. Execute then
 * goes the other way with InitAppFromParam and adds the new entity to the resolved pool. The same
 * param object is handed back inside the Ok result.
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
  [ATVisualActionType(ActionType = ATVisualActionTypes.New, IsContainerAction = true)]
  internal class ActionGraphAppNew : ActionGraphAppBase
  //====================================================
  {
    internal ActionGraphAppNew() :base() 
    {}

    public override string ActionID
    {
      get { return ("Graph.App.Container.ActionIdNew"); }
    }

    public override string DisplayName
    {
      get { return (ResX.Ids_ActionGraphAppNew); }
    }

    public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
    // ---------------------------------------------------------------------------------------------------------------
    {
      // as yields null instead of throwing for a missing or foreign parameter type. In that case
      // nothing is created, and the Ok result carries null.
      var param = a_param as CFGGraphApp;

      try
      {
        if (param != null)
        {
          IGraphAppPool graphAppPool;

          if ((graphAppPool = ATObjectFactory.Instance.Resolve<IGraphAppPool>(true).Interface) != null)
          {
            // A fresh entity is made on every call, and InitAppFromParam works on it before AddApp
            // receives it.
            var graphApp = new EfGraphApp();
            InitAppFromParam(param, graphApp);
            graphAppPool.AddApp(graphApp);
          }
        }
      }
      catch (ATSecurityException cc)
      //----------------------------
      {
        // Security failures are reported via GetExceptionMessage, and any other exception is
        // reported via Message. Both come back as error results, not thrown.
        return (new ATVisualActionResultError(new ATVisualParamObjectError(cc.GetExceptionMessage())));
      }
      catch (Exception cc)
      // ------------------
      {
        return (new ATVisualActionResultError(new ATVisualParamObjectError(cc.Message)));
      }

      return (new ATVisualActionResultOk(param));
    }

    public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
    //-----------------------------------------------------------------------------------------------------------
    {
      ATVisualActionInfo _actionInfo = new ATVisualActionInfo(this.ActionID, this.DisplayName);
      _actionInfo.AddProperty("DisplayStyle", ATVisualServices.EnDisplayStyle.Dialog);

      return (_actionInfo);
    }

    public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
    //---------------------------------------------------------------------------------------
    {
      var parm = new CFGGraphApp();
      var graphApp = new EfGraphApp();

      // Because this starts from a new EfGraphApp, the dialog opens with a fresh entity's values
      // rather than those of an existing app.
      InitParamFromApp(parm, graphApp);

      return (parm);
    }
  }
}
