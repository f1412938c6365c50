/*
 * A hidden system action whose Execute does nothing and returns success. GetParameter returns the
 * active appointment statuses, keyed by status GUID, with each name in the current user's
 * language.
 */
using CALBEREL.Atlas.UserPresence;
using System.Collections.Specialized;


namespace CALBEREL.Atlas.Visualization.Config
{
	/// <summary>
	/// Description of ActionGetAppointmentStatusList.
	/// </summary>
    [ATVisualActionType(ActionType = ATVisualActionTypes.System)]
    internal class ActionGetAppointmentStatusList : ATVisualAction
    {
        internal ActionGetAppointmentStatusList()
		{
		}

        public override string ActionID
        {
            get { return "Generic.ActionIdGetAppointmentStatusList"; }
        }

        public override string DisplayName
        {
            get { return ""; }
        }

        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            return new ATVisualActionResultOk();
        }

        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            var actionInfo = new ATVisualActionInfo(this.ActionID, this.DisplayName);
            // Marks the action as hidden in its action info.
            actionInfo.AddProperty("Hidden", true);
            return actionInfo;
        }

        private ListDictionary GetAppointmentStatusList()
        {
            ListDictionary list = new ListDictionary();

            // Any failure, including a duplicate StatusGuid (which makes ListDictionary.Add
            // throw), ends the loop. The entries collected so far are returned, possibly none,
            // instead of an error.
            try
            {
                IAUPUserPresenceServices up = new AUPUserPresenceServices();
                string language = GetUserLanguage();
                foreach (AUPAppointmentStatus status in up.AppointmentStatusList)
                {
                    // Inactive statuses are left out of the list.
                    if (status.Active)
                        list.Add(status.StatusGuid, status.GetName(language));
                }
            }
            catch
            {
            }

            return list;
        }

        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            return new CFGAppointmentStatusList(this.GetAppointmentStatusList());
        }

        private string GetUserLanguage()
        {
            Atlas.User.Language.IATUserLanguageManager l_userLanguageManager = null;
            if ((l_userLanguageManager = Atlas.Config.Base.User.UserLanguageManager) != null)
            {
                // Looks up the language stored for the user of the current client identity.
                return l_userLanguageManager.GetUserLanguage(Atlas.Security.ATAuthenticationServices.ClientIdentity.UserGuid);
            }
            // Falls back to "EN" when no user language manager is available.
            return "EN";
        }
    }
}
