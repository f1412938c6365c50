// Stand-in for the Atlas server: a visual action that the admin client shows and runs.
namespace CALBEREL.Atlas.Visualization
{
    public abstract class ATVisualAction
    {
        public abstract string ActionID { get; }

        public abstract string DisplayName { get; }

        public abstract IATVisualParamObject GetParameter(string a_containerID, string a_objectID);

        /// <summary>Runs the action. An action that only hands out its parameter has nothing to run and says so.</summary>
        public virtual IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            return new ATVisualActionResultError(new ATVisualParamObjectError("The action " + ActionID + " only hands out its parameter; it has nothing to execute."));
        }

        public abstract ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo);

        /// <summary>The generic (name/value) form of the parameter; actions without one hand out none.</summary>
        public virtual ATVisualParamGeneric GetGenericParameter(string a_containerID, string a_objectID)
        {
            return null;
        }
    }
}
