/*
 * Default action on a single stats group that shows and saves its properties. GetParameter loads
 * the group by the selected object's id, converts it to a CFGStatsGroup with
 * InitParamFromEmployeeGroup, and turns on change tracking. When the returned param reports
 * changes, Execute reloads the stored group, overwrites name, description, team leaders and
 * employees from the param, and calls Update.
 */
using System;

using CALBEREL.Atlas;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Stats;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Visualization;

namespace CALBEREL.Atlas.Visualization.Config.Stats
{
    [ATVisualActionTypeAttribute(ActionType = ATVisualActionTypes.Properties | ATVisualActionTypes.Group,
                                 ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.Normal)]
    internal class ActionStatsGroupProperties : ActionStatsGroupBase
    {
        #region Constructors

        internal ActionStatsGroupProperties()
        {
        }
        #endregion

        #region IATVisualAction
        public override string ActionID
        {
            get
            {
                return "Stats.Group.ActionIdProperties";
            }
        }

        public override string DisplayName
        {
            get
            {
                return CALBEREL.Atlas.Config.Base.ResX.Ids_MenuActionStatsGroupProperties;
            }
        }

        /// <summary>
        /// A missing or unchanged param skips loading and updating entirely, and the param is still
        /// returned in an Ok result.
        /// </summary>
        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            CFGStatsGroup param = a_param as CFGStatsGroup;

            try
            {
                if (param != null && param.HasChanged())
                {
                    IEmployeeGroupManager em;
                    if ((em = CALBEREL.Atlas.Config.Base.Stats.EmployeeGroupManager) != null)
                    {
                        // Hole die aktuelle Configuration
                        EmployeeGroup employeeGroup = em.GetEmployeeGroup(new ATGuid(a_objectID));

                        InitEmployeeGroupFromParam(employeeGroup, param);
                        em.Update(employeeGroup);
                    }
                }
            }
            catch (ATSecurityException ex)
            {
                // Bei Fehlern, welche bei der Ausführung entstehen, wird eine Fehlermeldung produziert, welche an die
                // Visualisierung gesendet wird. Damit erhält der Operator am Client direkt eine Rückmeldung.
                return new ATVisualActionResultError(new ATVisualParamObjectError(ex.GetExceptionMessage()));
            }
            catch (Exception ex)
            {
                // Other exceptions are reported with their plain Message rather than through
                // GetExceptionMessage.
                return new ATVisualActionResultError(new ATVisualParamObjectError(ex.Message));
            }

            return new ATVisualActionResultOk(param);
        }

        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            ATVisualActionInfo visualActionInfo = new ATVisualActionInfo(this.ActionID, this.DisplayName);

            // DefaultAction is set to true here, which the delete and employee check actions do
            // not set.
            visualActionInfo.AddProperty("DefaultAction", true);
            visualActionInfo.AddProperty("DisplayStyle", ATVisualServices.EnDisplayStyle.Single);
            return visualActionInfo;
        }

        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            CFGStatsGroup param = new CFGStatsGroup();

            IEmployeeGroupManager em;
            if ((em = CALBEREL.Atlas.Config.Base.Stats.EmployeeGroupManager) != null)
            {
                // The same object id is used here and in Execute, so both work on the group the
                // client selected.
                this.InitParamFromEmployeeGroup(em.GetEmployeeGroup(new ATGuid(a_objectID)), param);
            }

            // Tracking is attached only after all values are filled, so that the initial load does
            // not register as an edit for the HasChanged check in Execute.
            param.AddChangeListener();

            return param;
        }
        #endregion
    }
}
