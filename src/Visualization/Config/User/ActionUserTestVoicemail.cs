/*
 * Adds an entry in the user's advanced group that simulates an incoming call to the user's
 * voicemail. The work is done by the client script attached in GetActionInfo, so Execute only
 * returns Ok. The entry is shown only when the workstation manager reports a Voicemail function
 * for the user, and it builds no parameter object.
 */
using System;

using CALBEREL.Atlas;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using CfgBase = CALBEREL.Atlas.Config.Base;


namespace CALBEREL.Atlas.Visualization.Config.User
{
    /// <summary>
    /// Config menu item
    /// </summary>
    [ATVisualActionLogging(LoggingEnabled = false)]
    [ATVisualActionType(ActionType = ATVisualActionTypes.flgTestVoicemail, ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.Basic)]
    class ActionUserTestVoicemail : ActionBase
    {
        #region Constructor

        /// <summary>
        /// Default contructor
        /// </summary>
        internal ActionUserTestVoicemail()
            : base()
        {
        }

        #endregion

        #region Public methods

        public override string ActionID
        {
            get
            {
                return "User.ActionIdTestVoicemail";
            }
        }

        public override string DisplayName
        {
            get
            {
                return ResX.Ids_MenuActionUserTestVoicemail;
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
            // Nothing to do on the server; the effect comes from the client script.
            return new ATVisualActionResultOk();
        }

        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            // BuildVisualActionInfo from the base class supplies the common info for the user
            // object type.
            ATVisualActionInfo l_actionInfo = BuildVisualActionInfo(a_objectType, "User.ObjectType");

            // The script text is passed as is, with %ID% and the other %...% tokens included;
            // nothing here replaces them.
            l_actionInfo.AddProperty("ClientScript", "configGroupAddOnGuiController.SimulateIncomingCallToVoicemail(\"%ID%\", \"%Name%\", \"%CallNumber%\", \"%CfgUserVoiceMailCallNumber%\", \"%CfgUserVoiceMailCallNumberSource%\")");
            // Expand style and the GroupUserAdvanced group put the entry under the same group as
            // the advanced menu item.
            l_actionInfo.AddProperty("DisplayStyle", ATVisualServices.EnDisplayStyle.Expand);
            l_actionInfo.AddProperty("Group", "GroupUserAdvanced");

            // Hidden by default, so a missing workstation manager hides the entry.
            bool l_exceptVoicemail = true;
            IATWorkstationManager l_iATWorkstationManager = null;
            if ((l_iATWorkstationManager = CfgBase.User.WorkstationManager) != null)
            {
                // Visible only when the user's function list contains "Voicemail"; a_objectID must
                // parse as a guid here.
                l_exceptVoicemail = !l_iATWorkstationManager.GetFunctionsForUser(new ATGuid(a_objectID)).Contains("Voicemail");
            }

            if (l_exceptVoicemail)
            {
                // Applies both when there is no manager and when the function is absent.
                l_actionInfo.AddProperty("Hidden", true);
            }

            return l_actionInfo;
        }

        /// <summary>
        /// Returns the parameter object 
        /// </summary>
        /// <param name="a_objectID">Guid ob the item for which to get the parameter.</param>
        /// <returns>Initial parameter object.</returns>
        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            // No parameter object; the script gathers its values from the tokens.
            return null;
        }

        #endregion
    }
}
