// Stand-in for the Atlas server: a visual action.
namespace CALBEREL.Atlas.Visualization
{
    public interface IATVisualAction
    {
        string ActionID { get; }

        string DisplayName { get; }

        IATVisualParamObject GetParameter(string a_containerID, string a_objectID);

        IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param);

        ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo);
    }
}
