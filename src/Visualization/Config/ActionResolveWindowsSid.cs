/*
 * Checks a Windows SID value entered by the user and writes back its resolved name. GetParameter
 * hands out an empty parameter object. Execute resolves the entered value through
 * ATSID.CreateFromName, replaces it with the Name of the result and returns that same object
 * inside the success result, so the caller reads the resolved value from it.
 */
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Runtime.InteropServices;
using CFG = CALBEREL.Atlas.Config;


namespace CALBEREL.Atlas.Visualization.Config
{
    [ATVisualActionType(ActionType = ATVisualActionTypes.ResourceEnumeration)]
    internal class ActionResolveWindowsSid : ATVisualAction
    {
        internal ActionResolveWindowsSid()
        {
        }

        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            return new ATVisualActionInfo(ActionID, DisplayName);
        }

        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            return new CFGResolveWindowsSidParm();
        }

        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            try
            {
                var actionParameter = a_param as CFGResolveWindowsSidParm;

                // An empty string is passed through unchanged and still counts as success.
                if (actionParameter.WindowsSid.Length > 0)
                {
                    var sid = ATSID.CreateFromName(actionParameter.WindowsSid);

                    if (null != sid)
                    {
                        actionParameter.WindowsSid = sid.Name;
                    }
                    else
                    {
                        // A null result from the lookup becomes an error that quotes the rejected
                        // input.
                        return new ATVisualActionResultError(new ATVisualParamObjectError(CFG.Base.ResX.Ids_ErrNoValidWindowsSid(actionParameter.WindowsSid)));
                    }
                }

                return new ATVisualActionResultOk(actionParameter);
            }
            catch (ATException ex)
            {
                // Only ATException is caught and logged here; other exception types leave the
                // method.
                CFG.LogConfig.Generic.LOG_ERROR("ActionResolveWindowsSid.Execute", ex);

                return new ATVisualActionResultError(new ATVisualParamObjectError(ex.Message));
            }
        }

        public override string ActionID => "Generic.ActionIdResolveWindowsSid";

        public override string DisplayName => CFG.Base.ResX.Ids_ActionResolveWindowsSid;
    }
}
