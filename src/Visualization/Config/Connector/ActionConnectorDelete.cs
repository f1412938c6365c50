/*
 * Visual action that deletes the connector named by the object id. It takes no input, so
 * GetParameter returns null. RemoveConnector reports an ordinary failure as a non-empty message
 * instead of throwing, and Execute maps that message to an error result. An exception is logged
 * and its message is also returned as an error. GetActionInfo attaches a confirmation text and
 * modal display so the client asks before it runs Execute.
 */
using System;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Config.Base;

namespace CALBEREL.Atlas.Visualization.Config.Connector
{
  [ATVisualActionType(ActionType = ATVisualActionTypes.DeleteMarker)]
  class ActionConnectorDelete : ATVisualAction
  {
    /// <summary>
    /// create instance
    /// </summary>
    internal ActionConnectorDelete() { }
	    
    /// <summary>
    /// <see cref="ATVisualAction.ActionID"/>
    /// </summary>
    public override string ActionID
    {
      get { return "Connector.ActionIdConnectorDelete"; }
    }

    /// <summary>
    /// <see cref="ATVisualAction.DisplayName"/>
    /// </summary>
    public override string DisplayName
    {
		get { return ResX.Ids_ActionConnectorDelete; }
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
        // The container id and a_param are ignored; only the object id, as an ATGuid, selects the
        // connector.
        string errMsg = ConnectorService.RemoveConnector(new ATGuid(a_objectID));
        // An empty message means the removal succeeded. A null return would throw on Length, and
        // the catch below would turn it into an error result.
        if (errMsg.Length == 0)
        {
          return new ATVisualActionResultOk();
        }
        else
        {
          return new ATVisualActionResultError(new ATVisualParamObjectError(errMsg));
        }
      }
      catch (Exception e)
      {
        CALBEREL.Atlas.Config.LogConfig.Generic.LOG_ERROR("ActionConnectorDelete.Execute", e);
        return new ATVisualActionResultError(new ATVisualParamObjectError(e.Message));
      }
    }

    /// <summary>
    /// <see cref="ATVisualAction.GetActionInfo"/> (SYNCHR) 
    /// </summary>
    public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
    {
      ATVisualActionInfo info = new ATVisualActionInfo(ActionID, DisplayName);
		  // ConfirmText is the question the client shows before the delete runs.
		  info.AddProperty("ConfirmText", ResX.Ids_ActionConnectorDeleteConfirm);
      info.AddProperty("DisplayStyle", ATVisualServices.EnDisplayStyle.Modal);
      return info;
    }
  }
}
