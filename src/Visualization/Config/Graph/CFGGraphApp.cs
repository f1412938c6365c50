using System;

using CALBEREL.Atlas.Visualization;

namespace CALBEREL.Atlas.Visualization.Config.Graph
{
  /// <summary>
  /// Parameter einer bei Microsoft Graph registrierten App (Neu, Eigenschaften, Test)
  /// </summary>
  [Serializable]
  public class CFGGraphApp : ATVisualParamObject
  //==============================================
  {
    #region public attributes
    /// <summary>
    /// Id of the stored entry, separate from AppId, the client id issued by Microsoft.
    /// </summary>
    public Guid   Id                        { get; set; }

    /// <summary>
    /// Client-ID der App bei Microsoft
    /// </summary>
    public string AppId                     { get; set; }

    public string AuthorizationRedirectUrl  { get; set; }

    /// <summary>
    /// Held in plain text like every other property of this serializable object.
    /// </summary>
    public string ClientSecret              { get; set; }

    public string Description               { get; set; }

    public string Displayname               { get; set; }

    public string Tenant                    { get; set; }
    #endregion public attributes
  }
}
