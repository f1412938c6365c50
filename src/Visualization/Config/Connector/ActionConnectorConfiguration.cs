/*
 * Visual action for editing a connector. GetParameter loads the settings of the connector named by
 * the object id into a parameter object, and the client edits that object. Execute writes the
 * edited object back through ConnectorService.Update and returns an ok result. Any exception is
 * logged and returned as an error result that carries its message. Execute expects the object that
 * GetParameter produced.
 */
using System;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Config.Base;

namespace CALBEREL.Atlas.Visualization.Config.Connector
{
  [ATVisualActionType(ActionType = ATVisualActionTypes.ActionMarker)]
  class ActionConnectorConfiguration : ATVisualAction
  {
    /// <summary>
    /// create instance
    /// </summary>
    internal ActionConnectorConfiguration() { }

    /// <summary>
    /// <see cref="ATVisualAction.ActionID"/>
    /// </summary>
    public override string ActionID
    {
      get { return "Connector.ActionIdConnectorConfiguration"; }
    }

    /// <summary>
    /// <see cref="ATVisualAction.DisplayName"/>
    /// </summary>
    public override string DisplayName
    {
		get { return ResX.Ids_ActionConnectorConfiguration; }
    }

    /// <summary>
    /// <see cref="ATVisualAction.GetParameter"/>
    /// </summary>
    public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
    {
      // The object id is wrapped in an ATGuid to look up the connector. The container id is not
      // used.
      return ConnectorService.CreateConnectorParam(new ATGuid(a_objectID));
    }

    /// <summary>
    /// <see cref="ATVisualAction.Execute"/>
    /// </summary>
    public override IATVisualActionResult Execute(string a_containerID,  string a_objectID, IATVisualParamObject a_param)
    {
      try
      {
        // The cast throws when a_param is a different type, and the catch below turns that into an
        // error result.
        ConnectorService.Update((CFGConnectorParam)a_param);
        return new ATVisualActionResultOk();
      }
      catch (Exception e)
      {
        CALBEREL.Atlas.Config.LogConfig.Generic.LOG_ERROR("ActionConnectorConfiguration.Execute", e);
        return new ATVisualActionResultError(new ATVisualParamObjectError(e.Message));
      }
    }

    /// <summary>
    /// <see cref="ATVisualAction.GetActionInfo"/> (SYNCHR) 
    /// </summary>
    public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
    {
      ATVisualActionInfo info = new ATVisualActionInfo(ActionID, DisplayName);
      // Modal display makes the client show the parameter dialog in the foreground while the user
      // edits.
      info.AddProperty("DisplayStyle", ATVisualServices.EnDisplayStyle.Modal);
      return info;
    }
  }
}
