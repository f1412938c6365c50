/*
 * Defines a hidden container action, "Connector.ActionIdWaitForModuleStart", whose execution does
 * no work and reports success; it has no display name, no parameter and logging switched off.
 */
using CALBEREL.Atlas.Visualization;

namespace CALBEREL.Atlas.Visualization.Config.Connector
{
    #region  ActionConnectorWaitForModuleStart
    [ATVisualActionType(ActionType = ATVisualActionTypes.Generic,
        ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.None, IsContainerAction = true)]
    [ATVisualActionLogging(LoggingEnabled = false)]   
    internal class ActionConnectorWaitForModuleStart : ATVisualAction
    {        
        #region ctors  
        internal ActionConnectorWaitForModuleStart()
        {
            
        }
        #endregion //ctors
        
        #region Internal Interface
        /// <summary>
        /// GetActionInfo passes this exact string on, so anything that looks the action up by ID
        /// depends on the text matching.
        /// </summary>
        public override string ActionID { get { return "Connector.ActionIdWaitForModuleStart"; } }
        public override string DisplayName { get { return string.Empty; } }
        
        /// <summary>
        /// Execute Action
        /// </summary>
        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {                     
            // Every call returns an OK result, whatever container, object or parameter is passed.
            return new ATVisualActionResultOk();            
        }
        
        /// <summary>
        /// returns Action info object
        /// </summary>
        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            var actionInfo = new ATVisualActionInfo(ActionID, DisplayName);
            // The "Hidden" property is set to true for every object ID, type and info passed in.
            actionInfo.AddProperty("Hidden", true);
            return actionInfo;
        }
        
        /// <summary>
        /// returns Context Menu ActionParameter
        /// </summary>
        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            // Returning null means the action offers no parameter object.
            return null;
        }
        #endregion //Internal Interface       
    }
    #endregion //ActionConnectorWaitForModuleStart
}
