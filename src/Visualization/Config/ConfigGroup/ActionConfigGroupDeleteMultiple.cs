/*
 * Starts a background delete of several selected config groups and reports at once whether it
 * could be started. Execute refuses the whole batch if any selected GUID already has a
 * config-group delete registered in the running-operations registry. Otherwise it registers all of
 * them and hands each one, on a worker task, to the single-group delete action through the
 * config-group action manager. The action info keeps the action hidden and asks for confirmation.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

using CALBEREL.Atlas;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using CALBEREL.Atlas.Telephony.Config;
using CALBEREL.Atlas.Config.Base;

using CALBEREL.Atlas.ExtensionMethods.String;

namespace CALBEREL.Atlas.Visualization.Config.ConfigGroup
{
    using Config = CALBEREL.Atlas.Config;
    [ATVisualActionTypeAttribute(ActionType = ATVisualActionTypes.VisualActionRemoveMultiple,
        ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.None,
        IsContainerAction = true)]
    [ATVisualActionLoggingAttribute(LoggingEnabled = false)]
    internal class ActionConfigGroupDeleteMultiple : ATVisualAction
    {
        internal ActionConfigGroupDeleteMultiple()
            : base()
        { }

        public override string ActionID
        {
            get { return "ConfigGroup.ActionIdDeleteMultiple"; }
        }

        public override string DisplayName
        {
            get { return Config.Base.ResX.Ids_ActionConfigGroupDeleteMultiple; }
        }

        public override IATVisualActionResult Execute(string a_containerID, string a_objectID,
            IATVisualParamObject a_param)
        {
            try
            {
                // A parameter that is not a multi-select object fails this cast, and the general
                // catch below turns the exception into an error result.
                var guids = ((ATVisualParamObjectMultiSelect)a_param).ObjectGuids.Select(g => new ATGuid(g)).ToArray();
                string[] running = null;

                // One operation type is built per GUID so both arrays line up index by index; a
                // non-empty name list means at least one selected group is already being deleted.
                if ((running = RunningAsyncOperations.GetNames(guids, guids.Select(g => RunningAsyncOperationTypes.DeleteConfigGroup).ToArray())).Length != 0)
                {
                    if (running.Length.Equals(1))
                    {
                        return new ATVisualActionResultError(new ATVisualParamObjectError(ResX.Ids_ErrConfigGroupDelete_AlreadyRunning(running[0])));
                    }

                    // With two or more busy groups, all their names go into one message through
                    // the Concat extension with quote marks.
                    return new ATVisualActionResultError(new ATVisualParamObjectError(ResX.Ids_ErrConfigGroupDeleteMultiple_AlreadyRunning(running.Concat("\"", "\""))));
                }

                // Registered before the task starts, so a second request for the same groups
                // arriving in the meantime is rejected by the check above.
                RunningAsyncOperations.Add(guids, guids.Select(g => RunningAsyncOperationTypes.DeleteConfigGroup).ToArray());

                // Execute returns Ok without waiting for this task, so exceptions raised inside it
                // do not reach the catch blocks here.
                Task.Run(() => {
                    foreach (var g in guids)
                    {
                        ActionManagerConfigGroup.Instance.ExecuteAction(null, g.ToString(), null, "ConfigGroup.ActionDelete",
                            new ATVisualParamBoolean(false));
                    }
                });
            }
            catch (Security.ATSecurityException se)
            {
                return new ATVisualActionResultError(new ATVisualParamObjectError(se.GetExceptionMessage()));
            }
            catch (Exception e)
            {
                return new ATVisualActionResultError(new ATVisualParamObjectError(e.Message));
            }

            return new ATVisualActionResultOk();
        }

        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            ATVisualActionInfo ai = new ATVisualActionInfo(ActionID, DisplayName);

            ai.AddProperty("ConfirmText", ResX.Ids_ActionConfigGroupDeleteConfirmMultiple);
            ai.AddProperty("Hidden", true);
            ai.AddProperty("Action.Global.Resource", true);

            return ai;
        }

        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            // Returns null because the selected GUIDs arrive in the multi-select object supplied
            // by the caller.
            return null;
        }
    }
}
