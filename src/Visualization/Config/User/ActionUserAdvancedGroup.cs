using System;


using CALBEREL.Atlas;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;

namespace CALBEREL.Atlas.Visualization.Config.User
{
    /// <summary>
    /// Config menu item
    /// </summary>
    [ATVisualActionLogging(LoggingEnabled = false)]
    class ActionUserAdvancedGroup : ATVisualAction
    {
       #region public methods

        public override string ActionID
        {
            get
            {
                return "User.ActionIdAdvancedGroup";
            }
        }

        public override string DisplayName
        {
            get
            {
                return ResX.Ids_MenuActionAdvanced;
            }
        }

        /// <summary>
        /// Execute method for the actionObject 
        /// </summary>
        /// <param name="a_containerID">Guid of the calling container item.</param>
        /// <param name="a_objectID">Guid of the calling item.</param>
        /// <param name="a_param">Initial parameter object.</param>
        /// <returns>Result object.</returns>
        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            // Nothing to run; the entry only groups other actions.
            return new ATVisualActionResultOk();
        }

        /// <summary>
        /// Builds a pure grouping entry. "NoExecute" is set and Execute does no work. The
        /// "GroupUserAdvanced" string must match the group that the test voicemail and unlock
        /// account actions attach to.
        /// </summary>
        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            ATVisualActionInfo l_actionInfo = new ATVisualActionInfo(ActionID, DisplayName);

            l_actionInfo.AddProperty("DisplayStyle", ATVisualServices.EnDisplayStyle.Expand);
            l_actionInfo.AddProperty("NoExecute", true);
            l_actionInfo.AddProperty("Group", "GroupUserAdvanced");

            return l_actionInfo;
        }

        /// <summary>
        /// Returns the parameter object 
        /// </summary>
        /// <param name="a_objectID">Guid ob the item for which to get the parameter.</param>
        /// <returns>Initial parameter object.</returns>
        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            return null;
        }

        #endregion
    }
}
