using System;

using CALBEREL.Atlas;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Data;
using CALBEREL.Atlas.Stats;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.ExtensionMethods.Data;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Visualization;

namespace CALBEREL.Atlas.Visualization.Config.Stats
{
    /// <summary>
    /// Diese Klasse test die in der Group enthaltenen Benutzer und liefert eine Liste der nicht zulässigen Benutzer (Aufgrund der 
    /// zum Client zugewiesenen Version) zurück an den Client.
    /// </summary>
    [ATVisualActionLoggingAttribute(LoggingEnabled = false)]
    [ATVisualActionTypeAttribute(ActionType = ATVisualActionTypes.Settings | ATVisualActionTypes.Group,
                                 ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.Normal)]
    internal class ActionStatsGroupCheckEmployees : ActionStatsGroupBase
    {
        #region Constructors

        internal ActionStatsGroupCheckEmployees()
        {
        }

        #endregion

        #region IATVisualAction
        public override string ActionID
        {
            get
            {
                return "Stats.Group.ActionIdCheckEmployees";
            }
        }

        public override string DisplayName
        {
            get
            {
                // Left empty because the action is marked hidden in its action info.
                return string.Empty;
            }
        }

        /// <summary>
        /// Builds the group as it would be saved and hands it to CheckEmployeesBeforeSave. No Add
        /// or Update is called here.
        /// </summary>
        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            CFGStatsGroup param = a_param as CFGStatsGroup;

            try
            {
                IEmployeeGroupManager em;
                // An empty guid as object id means the group is not stored yet, so a fresh group
                // is checked instead of loading one.
                if ((em = CALBEREL.Atlas.Config.Base.Stats.EmployeeGroupManager) != null)
                {
                    // Hole die aktuelle Configuration oder erstelle eine neue Configuration
                    EmployeeGroup employeeGroup =
                            a_objectID.Equals(ATGuid.EmptyGuid().ToString())
                            ? em.GetNewEmployeeGroup()
                            : em.GetEmployeeGroup(new ATGuid(a_objectID));

                    InitEmployeeGroupFromParam(employeeGroup, param);
                    //Teste die Mitarbeiter in der Gruppe gegen ihre Lizenzen
                    em.CheckEmployeesBeforeSave(employeeGroup);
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
                // Any other failure is also turned into an error result, so no exception leaves
                // Execute.
                return new ATVisualActionResultError(new ATVisualParamObjectError(ex.Message));
            }

            return new ATVisualActionResultOk();
        }

        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            ATVisualActionInfo visualActionInfo = new ATVisualActionInfo(this.ActionID, this.DisplayName);
            // Hidden goes with the empty DisplayName; the action is not meant to show as a visible
            // entry.
            visualActionInfo.AddProperty("Hidden", true);
            return visualActionInfo;
        }

        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            //Die Methode wird nicht mehr benötigt, da es sich um eine versteckte Aktion handelt
            return null;
        }
        #endregion
    }
}
