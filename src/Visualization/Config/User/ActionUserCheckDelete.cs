/*
 * Hidden, unlogged read-level request that asks the employee group manager whether the persons
 * with the given IDs can be deleted, and returns its answer in the same parameter object. Execute
 * sends parm.Ids to CheckDeletePersons and stores the answer in parm.Message. When no employee
 * group manager is available, parm comes back unchanged in an OK result.
 */
using System;


using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using Base = CALBEREL.Atlas.Config.Base;

namespace CALBEREL.Atlas.Visualization.Config.User
{
    using Stats = CALBEREL.Atlas.Stats;
    [ATVisualActionLoggingAttribute(LoggingEnabled = false)]
    [ATVisualActionTypeAttribute(ActionType = ATVisualActionTypes.TypeRequest, ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.ReadLevel)]
    internal class ActionUserCheckDelete : ATVisualAction
    {        
        internal ActionUserCheckDelete() : base()
        {
        }

        #region IATVisualAction Member
        public override string ActionID
        {
            get { return "User.ActionIdCheckDelete"; }
        }

        public override string DisplayName
        {
            get { return string.Empty; }
        }

        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            var parm        = a_param as CFGUserCheck;

            try
            {                
                Stats.IEmployeeGroupManager empGrpManager = Base.Stats.EmployeeGroupManager;

                if (empGrpManager != null)
                {
                    // The IDs are wrapped in an ATGuidCollection before the check; any exception
                    // from the check turns into an error result carrying its message.
                    parm.Message = empGrpManager.CheckDeletePersons(new ATGuidCollection(parm.Ids));
                }
            }
            catch (Security.ATSecurityException secEx)
            {
                return new ATVisualActionResultError(new ATVisualParamObjectError(secEx.GetExceptionMessage()));
            }
            catch (Exception ex)
            {
                return new ATVisualActionResultError(new ATVisualParamObjectError(ex.Message));
            }

            // On success the same parameter object is returned, now carrying the check message.
            return new ATVisualActionResultOk(parm);
        }

        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            var actionInfo = new ATVisualActionInfo(ActionID, DisplayName);

            actionInfo.AddProperty("Hidden", true);

            return actionInfo;
        }

        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            // no parameter required
            return null;
        }
        #endregion
    }
}
