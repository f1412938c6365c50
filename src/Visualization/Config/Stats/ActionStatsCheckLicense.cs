using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.ExtensionMethods.String;
using CALBEREL.Atlas.License;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.TeamDesk;
using CALBEREL.Atlas.Config.Base;

namespace CALBEREL.Atlas.Visualization.Config.Stats
{
    /// <summary>
    /// Hidden, unlogged refresh action. Its output is the message from GetParameter; Execute does
    /// nothing.
    /// </summary>
    [ATVisualActionLogging(LoggingEnabled = false)]
    [ATVisualActionType(ActionType = ATVisualActionTypes.Refresh, ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.AdminLevel1)]
    internal class ActionStatsCheckLicense : ATVisualAction
    {
        #region Constructor
        internal ActionStatsCheckLicense() { }

        #endregion Constructor

        #region Public methods
        /// <summary>
        /// Unique ID of the action. 
        /// </summary>
        /// <remarks>
        /// Recommendation: action ID = namespace + classname.
        /// </remarks>
        public override string ActionID { get { return "Stats.License.ActionIdCheck"; } }

        /// <summary>
        /// Name of the action that is shown to the user
        /// </summary>
        public override string DisplayName { get { return string.Empty; } }

        /// <summary>
        /// Called from the ATVisualActionManager to execute an action on a ConfigObject.
        /// </summary>
        /// <param name="objectID">empty as the action is executed on a container</param>
        /// <returns>A specific ConfigAction object</returns>
        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            // Nothing to run, so the result is always Ok.
            return new ATVisualActionResultOk();
        }

        /// <summary>
        /// Called from the ATVisualActionManager to get the information about an action on a <see cref="ATConfigContainer"/>.
        /// </summary>
        /// <param name="objectID">not used used in case of a call from the ActionManager <see cref="ActionManagerVisualization"/></param>
        /// <returns>A ConfigActionInformation object</returns>
        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            var l_action = new ATVisualActionInfo(ActionID, DisplayName);
            l_action.AddProperty("Hidden", true);

            return l_action;
        }

        /// <summary>
        /// Called from the ATVisualActionManager to get the parameter object for an action on a ConfigObject.
        /// </summary>
        /// <param name="objectID">the id of the ConfigObject to get the parameter for </param>
        /// <returns>parameter object used in the configuration dialog</returns>
        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            try
            {
                // May be null, in which case no message is built.
                var managerInstanceChecked = CALBEREL.Atlas.Config.Base.TeamDesk.TeamDeskLicenseManager;

                if (managerInstanceChecked != null)
                {
                    Dictionary<TeamDeskUserLicenseInfoEnum, int> configObjectsWithMissingLicense = managerInstanceChecked.GetMissingTeamDeskLicenseCount();

                    // Builds a message only when the counts over all entries add up to more than
                    // zero.
                    if (configObjectsWithMissingLicense != null && configObjectsWithMissingLicense.Sum(m => m.Value) > 0)
                    {
                        var productsWithMissingLicenses = new List<string>();

                        // Reading a key that is not in the dictionary throws KeyNotFoundException.
                        // The catch below turns that into a null message.
                        if (configObjectsWithMissingLicense[TeamDeskUserLicenseInfoEnum.CallCenterAgent] > 0)
                        {
                            productsWithMissingLicenses.Add(ResX.Ids_CallCenter_Groups_MissingLicenses_Product(
                                configObjectsWithMissingLicense[TeamDeskUserLicenseInfoEnum.CallCenterAgent],
                                ATProductCode.GetName(42)));
                        }
                        if (configObjectsWithMissingLicense[TeamDeskUserLicenseInfoEnum.Collaboration] > 0)
                        {
                            productsWithMissingLicenses.Add(ResX.Ids_CallCenter_Groups_MissingLicenses_Product(
                                configObjectsWithMissingLicense[TeamDeskUserLicenseInfoEnum.Collaboration],
                                ATProductCode.GetName(0)));
                        }
                        if (configObjectsWithMissingLicense[TeamDeskUserLicenseInfoEnum.Visualization] > 0)
                        {
                            productsWithMissingLicenses.Add(ResX.Ids_CallCenter_Groups_MissingLicenses_Product(
                                configObjectsWithMissingLicense[TeamDeskUserLicenseInfoEnum.Visualization],
                                ATProductCode.GetName(44)));
                        }

                        // The singular text is used only when the counts over all entries add up
                        // to exactly 1. For example, counts 1, 0, 0 give the singular form and 1,
                        // 1, 0 the plural. The sum includes entries that get no product line here.
                        if (configObjectsWithMissingLicense.Sum(m => m.Value) == 1)
                        {
                            return new ATVisualParamString(ResX.Ids_CallCenter_Groups_MissingLicense(productsWithMissingLicenses.Concat(null, null)));
                        }
                        return new ATVisualParamString(ResX.Ids_CallCenter_Groups_MissingLicenses(productsWithMissingLicenses.Concat(null, null)));
                    }
                }
            }
            catch
            {
            }

            // Reached when nothing is missing or anything failed. The caller always gets an
            // ATVisualParamString, never null.
            return new ATVisualParamString(null);
        }
        #endregion Public methods
    }
}
