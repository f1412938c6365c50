/*
 * Copies the fields of a stored Graph app record to and from the editable parameter object used by
 * the visual configuration dialog. Derived actions can use it to load a record into the form and
 * to write edited values back. InitParamFromApp also attaches per-field display metadata for the
 * dialog. InitAppFromParam copies values only.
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
  /// <summary>
  /// Holds no state, so derived actions can call the two helpers in any order on any pair of
  /// objects.
  /// </summary>
  internal abstract class ActionGraphAppBase : ATVisualAction
  //=========================================================
  {
    #region protected methods
    // ------------------
    protected void InitParamFromApp(CFGGraphApp param, EfGraphApp graphApp)
    // ----------------------------------------------------------------------------------------------------------------------------
    {
      // Id is copied with the editable fields, so a parameter filled here and written back through
      // InitAppFromParam keeps the same record identity.
      param.AppId                     = graphApp.AppId;
      param.AuthorizationRedirectUrl  = graphApp.AuthorizationRedirectUrl;
      param.ClientSecret              = graphApp.ClientSecret;
      param.Description               = graphApp.Description;
      param.Displayname               = graphApp.Displayname;
      param.Id                        = graphApp.Id;
      param.Tenant                    = graphApp.Tenant;

      // Each entry pairs a parameter name with its resource label, a flag and an empty default.
      // The flag is true for AppId, AuthorizationRedirectUrl, ClientSecret, Displayname and
      // Tenant, and false for Description and Domain.
      param.SetParameterInfo(new ATVisualParameterInfo(nameof(CFGGraphApp.AppId)                      , ResX.Ids_ActionGraphAppAppId                      , true , string.Empty));
      param.SetParameterInfo(new ATVisualParameterInfo(nameof(CFGGraphApp.AuthorizationRedirectUrl)   , ResX.Ids_ActionGraphAppAuthorizationRedirectUrl   , true , string.Empty));
      param.SetParameterInfo(new ATVisualParameterInfo(nameof(CFGGraphApp.ClientSecret)               , ResX.Ids_ActionGraphAppClientSecret               , true , string.Empty));
      param.SetParameterInfo(new ATVisualParameterInfo(nameof(CFGGraphApp.Description)                , ResX.Ids_ActionGraphAppDescription                , false, string.Empty));
      param.SetParameterInfo(new ATVisualParameterInfo(nameof(CFGGraphApp.Displayname)                , ResX.Ids_ActionGraphAppDisplayname                , true , string.Empty));
      // Domain is the only entry named by a string literal instead of nameof, so renaming
      // properties will not update it. No value is copied for it above.
      param.SetParameterInfo(new ATVisualParameterInfo("Domain"                                       , ResX.Ids_ActionGraphAppDomain                     , false, string.Empty));
      param.SetParameterInfo(new ATVisualParameterInfo(nameof(CFGGraphApp.Tenant)                     , ResX.Ids_ActionGraphAppTenant                     , true , string.Empty));
    }
    // ----------------------------------------------------------------------------------------------------------------------------

    // ------------------
    protected void InitAppFromParam(CFGGraphApp param, EfGraphApp graphApp)
    // ----------------------------------------------------------------------------------------------------------------------------
    {
      // Mirrors the copy block of InitParamFromApp, including Id. The parameter info set there is
      // not carried over to the record.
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
}
