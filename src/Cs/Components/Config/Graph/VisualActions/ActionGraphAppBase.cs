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
  internal abstract class ActionGraphAppBase : ATVisualAction
  //=========================================================
  {
    #region protected methods
    // ------------------
    protected void InitParamFromApp(CFGGraphApp param, EfGraphApp graphApp)
    // ----------------------------------------------------------------------------------------------------------------------------
    {
      param.AppId                     = graphApp.AppId;
      param.AuthorizationRedirectUrl  = graphApp.AuthorizationRedirectUrl;
      param.ClientSecret              = graphApp.ClientSecret;
      param.Description               = graphApp.Description;
      param.Displayname               = graphApp.Displayname;
      param.Id                        = graphApp.Id;
      param.Tenant                    = graphApp.Tenant;

      param.SetParameterInfo(new ATVisualParameterInfo(nameof(CFGGraphApp.AppId)                      , ResX.Ids_ActionGraphAppAppId                      , true , string.Empty));
      param.SetParameterInfo(new ATVisualParameterInfo(nameof(CFGGraphApp.AuthorizationRedirectUrl)   , ResX.Ids_ActionGraphAppAuthorizationRedirectUrl   , true , string.Empty));
      param.SetParameterInfo(new ATVisualParameterInfo(nameof(CFGGraphApp.ClientSecret)               , ResX.Ids_ActionGraphAppClientSecret               , true , string.Empty));
      param.SetParameterInfo(new ATVisualParameterInfo(nameof(CFGGraphApp.Description)                , ResX.Ids_ActionGraphAppDescription                , false, string.Empty));
      param.SetParameterInfo(new ATVisualParameterInfo(nameof(CFGGraphApp.Displayname)                , ResX.Ids_ActionGraphAppDisplayname                , true , string.Empty));
      param.SetParameterInfo(new ATVisualParameterInfo("Domain"                                       , ResX.Ids_ActionGraphAppDomain                     , false, string.Empty));
      param.SetParameterInfo(new ATVisualParameterInfo(nameof(CFGGraphApp.Tenant)                     , ResX.Ids_ActionGraphAppTenant                     , true , string.Empty));
    }
    // ----------------------------------------------------------------------------------------------------------------------------

    // ------------------
    protected void InitAppFromParam(CFGGraphApp param, EfGraphApp graphApp)
    // ----------------------------------------------------------------------------------------------------------------------------
    {
      graphApp.AppId                     = param.AppId;
      graphApp.AuthorizationRedirectUrl  = param.AuthorizationRedirectUrl;
      graphApp.ClientSecret              = param.ClientSecret;
      graphApp.Description               = param.Description;
      graphApp.Displayname               = param.Displayname;
      graphApp.Id                        = param.Id;
      graphApp.Tenant                    = param.Tenant;
    }
    // ----------------------------------------------------------------------------------------------------------------------------
    #endregion protected methods
  }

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

        if ((graphAppPool = ATObjectFactory.Instance.Resolve<IGraphAppPool>(true).Interface) != null)
        {
          graphAppPool.RemoveApp(new Guid(a_objectID));
        }
      }
      catch (ATSecurityException cc)
      //----------------------------
      {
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
      return (null);
    }
  }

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
          graphAppPool.RemoveApps(((ATVisualParamObjectMultiSelect)a_param).ObjectGuids.Select(g => new Guid(g)).ToArray());
        }
      }
      catch (ATSecurityException cc)
      //----------------------------
      {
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
      _actionInfo.AddProperty("ConfirmText", ResX.Ids_ActionGraphAppDeleteConfirmMultiple);
      _actionInfo.AddProperty("Action.Global.Resource", true);

      return (_actionInfo);
    }

    public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
    //---------------------------------------------------------------------------------------
    {
      return (null);
    }
  }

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
      var param = a_param as CFGGraphApp;

      try
      {
        if (param != null)
        {
          IGraphAppPool graphAppPool;

          if ((graphAppPool = ATObjectFactory.Instance.Resolve<IGraphAppPool>(true).Interface) != null)
          {
            var graphApp = new EfGraphApp();
            InitAppFromParam(param, graphApp);
            graphAppPool.AddApp(graphApp);
          }
        }
      }
      catch (ATSecurityException cc)
      //----------------------------
      {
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

      InitParamFromApp(parm, graphApp);

      return (parm);
    }
  }
}
