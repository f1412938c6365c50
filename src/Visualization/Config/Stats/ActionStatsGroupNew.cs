/*
 * Container action that creates a new stats group. GetParameter fills a CFGStatsGroup from a fresh
 * employee group supplied by the manager, so the client starts from that group's values. Execute
 * copies the edited param into another fresh employee group, adds it, and writes the new group's
 * guid into the param's Id before returning it. Unlike the properties action, no change listener
 * is attached, and Execute saves without checking for changes.
 */
using System;

using CALBEREL.Atlas;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Stats;
using CALBEREL.Atlas.Visualization;

namespace CALBEREL.Atlas.Visualization.Config.Stats
{
    [ATVisualActionTypeAttribute(ActionType = ATVisualActionTypes.New | ATVisualActionTypes.Container,
                                 ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.Normal,
                                 IsContainerAction = true)]
    internal class ActionStatsGroupNew : ActionStatsGroupBase
    {
        #region Constructors

        internal ActionStatsGroupNew()
        {
        }

        #endregion

        #region IATVisualAction
        public override string ActionID
        {
            get
            {
                return "Stats.Group.Container.ActionIdNew";
            }
        }

        public override string DisplayName
        {
            get
            {
                return CALBEREL.Atlas.Config.Base.ResX.Ids_MenuActionStatsGroupNew;
            }
        }

        /// <summary>
        /// If the param is not a CFGStatsGroup or no manager exists, nothing is created and Ok is
        /// returned with the param as it is, possibly null.
        /// </summary>
        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            CFGStatsGroup param = a_param as CFGStatsGroup;

            try
            {
                if (param != null)
                {
                    IEmployeeGroupManager em;
                    if ((em = CALBEREL.Atlas.Config.Base.Stats.EmployeeGroupManager) != null)
                    {
                        // Hole die aktuelle Configuration oder erstelle eine neue Configuration
                        EmployeeGroup employeeGroup = em.GetNewEmployeeGroup();

                        InitEmployeeGroupFromParam(employeeGroup, param);
                        em.Add(employeeGroup);
                        // The guid is read after Add, so the client receives the id the saved
                        // group carries and can address it in later actions.
                        param.Id = employeeGroup.Guid.ToString();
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

            visualActionInfo.AddProperty("DisplayStyle", ATVisualServices.EnDisplayStyle.Single);

            return visualActionInfo;
        }

        /// <summary>
        /// Without a manager this returns a bare CFGStatsGroup, with no member groups added and no
        /// parameter infos set.
        /// </summary>
        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            CFGStatsGroup param = new CFGStatsGroup();
            IEmployeeGroupManager em;
            if ((em = CALBEREL.Atlas.Config.Base.Stats.EmployeeGroupManager) != null)
            {
                // GetNewEmployeeGroup is called here and again in Execute, so the group shown and
                // the group saved are separate objects; only values passed through the param carry
                // over.
                this.InitParamFromEmployeeGroup(em.GetNewEmployeeGroup(), param);
            }

            return param;
        }
        #endregion
    }
}
