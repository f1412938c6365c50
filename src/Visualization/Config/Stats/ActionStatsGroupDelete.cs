/*
 * Group action that removes a stats group. Execute hands the selected object's id, as an ATGuid,
 * to the employee group manager's Delete, and does nothing when no manager is available. The
 * action needs no parameter object, and its info carries a localized confirmation text and a
 * Single display style.
 */
using System;

using CALBEREL.Atlas;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Stats;
using CALBEREL.Atlas.Visualization;

namespace CALBEREL.Atlas.Visualization.Config.Stats
{
    [ATVisualActionTypeAttribute(ActionType = ATVisualActionTypes.Remove | ATVisualActionTypes.Group,
                                 ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.Normal)]
    internal class ActionStatsGroupDelete : ActionStatsGroupBase
    {
        #region Constructors

        internal ActionStatsGroupDelete()
        {
        }
        #endregion

        #region IATVisualAction
        public override string ActionID
        {
            get
            {
                return "Stats.Group.ActionIdRemove";
            }
        }

        public override string DisplayName
        {
            get
            {
                return ResX.Ids_MenuActionStatsGroupDelete;
            }
        }

        /// <summary>
        /// Building the ATGuid and calling Delete both happen inside the try, so any exception from
        /// either ends as an error result; success returns Ok without a payload.
        /// </summary>
        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            try
            {
                IEmployeeGroupManager em;
                if ((em = CALBEREL.Atlas.Config.Base.Stats.EmployeeGroupManager) != null)
                {
                    em.Delete(new ATGuid(a_objectID));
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

            return new ATVisualActionResultOk();
        }

        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            ATVisualActionInfo visualActionInfo = new ATVisualActionInfo(this.ActionID, this.DisplayName);
            // ConfirmText is filled from the localized delete confirmation string.
            visualActionInfo.AddProperty("ConfirmText", ResX.Ids_ConfirmDeleteStatsGroup);

            visualActionInfo.AddProperty("DisplayStyle", ATVisualServices.EnDisplayStyle.Single);
            return visualActionInfo;
        }

        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            // No input is needed, so null is returned and Execute never reads its param.
            return null;
        }
        #endregion
    }
}
