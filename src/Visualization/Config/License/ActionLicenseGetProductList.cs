/*
 * Hidden container action that returns a lookup of license products for a filter. The parameter is
 * a string naming a license container. The user or line product list is chosen by that value and
 * stored in a Hashtable of product GUID to description, which also holds a "no product" entry
 * under the empty GUID. The result is wrapped in CFGLicenseProductListParam. Security exceptions
 * return GetExceptionMessage, other exceptions return Message. Per-call logging is switched off by
 * the attribute.
 */
using System;
using System.Collections;
using CALBEREL.Atlas;
using CALBEREL.Atlas.License;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Config.Base;

namespace CALBEREL.Atlas.Visualization.Config.License
{
  [ATVisualActionType(ActionType = ATVisualActionTypes.CreationMarker, IsContainerAction=true)]
  [ATVisualActionLogging(LoggingEnabled=false)] // frequently called by client
  class ActionLicenseGetProductList : ATVisualAction
  {
    /// <summary>
    /// create instance
    /// </summary>
    internal ActionLicenseGetProductList() { }

    /// <summary>
    /// <see cref="ATVisualAction.ActionID"/>
    /// </summary>
    public override string ActionID
    {
      get { return "Action.License.ProductList"; }
    }

    /// <summary>
    /// <see cref="ATVisualAction.DisplayName"/>
    /// </summary>
    public override string DisplayName
    {
      get { return ResX.Ids_ActionLicenseProductList; }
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
    public override IATVisualActionResult Execute(string a_containerID,  string a_objectID, IATVisualParamObject a_param)
    {
      try
      {
        // A parameter of any other type leaves the table completely empty, without the empty-GUID
        // entry, and the result is still ok.
        ATVisualParamString products = a_param as ATVisualParamString;

        Hashtable productList = new Hashtable(); 

        if(products != null)
        {
          // always add an 'empty' entry 
          productList.Add(ATGuid.EmptyGuid(), CALBEREL.Atlas.Config.Base.ResX.Ids_FilterNoForLicenseProducts);
          
          ArrayList productInfos = null;
          // Only these two container names load products. Any other value leaves productInfos
          // null, so the list holds just the empty entry.
          switch(products.Value)
          {
            case "Licenses.Container.LicenseInfoUser":
              // get user product list
              productInfos = ATLicenseServices.GetUserLicenseProductInfos();
              break;
            case "Licenses.Container.LicenseInfoLine":
              // get line product list
              productInfos = ATLicenseServices.GetTapiLineLicenseProductInfos();
              break;
          }

          if(productInfos != null)
          {
            foreach(ATProductLicenseInfo info in productInfos)
            {
              // Hashtable.Add throws on a duplicate key, so a product whose Guid repeats, or
              // equals the empty GUID, turns the whole call into an error result.
              productList.Add(info.Guid, info.Description);
            }
          }
        }
        return new ATVisualActionResultOk(new CFGLicenseProductListParam(productList));
      }
      catch (ATSecurityException e)
      {
        return new ATVisualActionResultError(new ATVisualParamObjectError(e.GetExceptionMessage()));
      }
      catch(Exception e)
      {
        return new ATVisualActionResultError(new ATVisualParamObjectError(e.Message));
      }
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
  }
}
