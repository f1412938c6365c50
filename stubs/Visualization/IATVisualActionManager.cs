// Stand-in for the Atlas server: a manager of visual actions, as the loader hands it out.
namespace CALBEREL.Atlas.Visualization
{
    public interface IATVisualActionManager
    {
        IATVisualParamObject GetActionParameter(string a_containerID, string a_objectID, string a_actionID);

        IATVisualActionResult ExecuteAction(string a_containerID, string a_objectID, string a_objectType, string a_actionID, IATVisualParamObject a_param);

        IATVisualActionInfoCollection GetActionInfos(string a_objectID, string a_objectType, object a_objectInfo);
    }
}
