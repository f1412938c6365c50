/*
 * Supplies a heading entry for the group of new-connector wizard actions. It has no parameter and
 * does no work, and the container manager adds it before the per-type creation actions.
 */
using System;

using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Config.Base;
using Base = CALBEREL.Atlas.Config.Base;


namespace CALBEREL.Atlas.Visualization.Config.Connector
{
    class ActionConnectorNewGroup : ATVisualAction
    {
        public override string ActionID
        {
            get { return "Container.Connectors.ActionIdNewGroup"; }
        }

        public override string DisplayName
        {
            get { return Base.ResX.Ids_ActionConnectorNewGroup; }
        }

        public override IATVisualActionResult Execute(String a_containerID, String a_objectID, IATVisualParamObject a_param)
        {
            // Nothing to do here; the NoExecute property tells the client this entry is not meant
            // to run.
            return new ATVisualActionResultOk();
        }


        public override ATVisualActionInfo GetActionInfo(String a_objectID, String a_objectType, Object a_objectInfo)
        {
            var info = new ATVisualActionInfo(ActionID, DisplayName);
            info.AddProperty("DisplayStyle", ATVisualServices.EnDisplayStyle.Wiz);
            info.AddProperty("NoExecute", true);
            info.AddProperty("Group", "GroupConnectorNew");
            return info;
        }

        public override IATVisualParamObject GetParameter(String a_containerID, String a_objectID)
        {
            // The heading entry has no parameter object to edit.
            return null;
        }
    }
}
