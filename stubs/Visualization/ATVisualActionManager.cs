// Stand-in for the Atlas server: the host's visual action manager. It finds an action by its ID,
// checks the manager's authorisation and the action's attribute, runs it and writes the
// administrator log entry.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CALBEREL.Atlas.EfDataModel;
using CALBEREL.Atlas.Security;

namespace CALBEREL.Atlas.Visualization
{
    public abstract class ATVisualActionManager : IATVisualActionManager
    {
        public delegate bool EventHandlerAuthorization(ATGuid a_userGuid, string a_module, bool a_isReadOnly);

        public delegate void EventHandlerLoggingEnabled(string moduleID, string actionManagerName, string actionID, IATVisualParamObject param, ref bool loggingEnabled);

        public delegate void EventHandlerPrepareLogging(string moduleID, string actionManagerName, string containerID, string objectID, string objectType, string actionID, bool isContainerAction, ATVisualActionPrepareLoggingModes prepareLoggingModes, IATVisualParamObject param, IATVisualActionResult result, ref string changedObject, ref string changedObjectContainer, ref string description, ref bool hasChanged, ref bool roleSuperadmin);

        public static event EventHandlerLoggingEnabled LoggingEnabled;

        public static event EventHandlerPrepareLogging PrepareLogging;

        private readonly List<ATVisualAction> m_actions = new List<ATVisualAction>();
        private readonly EventHandlerAuthorization m_authorization;

        protected ATVisualActionManager()
        {
        }

        protected ATVisualActionManager(EventHandlerAuthorization a_authorization)
        {
            m_authorization = a_authorization;
        }

        public abstract string Name { get; }

        public abstract string ModuleId { get; }

        protected void AddNewAction(ATVisualAction a_action)
        {
            if (a_action != null)
            {
                m_actions.RemoveAll(a => a.ActionID == a_action.ActionID);
                m_actions.Add(a_action);
            }
        }

        protected void RemoveAllActions()
        {
            m_actions.Clear();
        }

        public ATVisualAction GetAction(string a_actionID)
        {
            return m_actions.FirstOrDefault(a => a.ActionID == a_actionID);
        }

        public virtual IATVisualParamObject GetActionParameter(string a_containerID, string a_objectID, string a_actionID)
        {
            ATVisualAction action = FindAction(a_actionID);
            CheckAuthorization(action, true);
            return action.GetParameter(a_containerID, a_objectID);
        }

        public virtual IATVisualActionResult ExecuteAction(string a_containerID, string a_objectID, string a_objectType, string a_actionID, IATVisualParamObject a_param)
        {
            ATVisualAction action;
            try
            {
                action = FindAction(a_actionID);
                CheckAuthorization(action, false);
            }
            catch (Exception e)
            {
                return new ATVisualActionResultError(new ATVisualParamObjectError(e.Message));
            }

            // a deleted object is named in the log while it still exists (a missing one: the action says so itself)
            EfAdminLogEntry entry = null;
            bool prepared = false;
            ATVisualActionTypes? actionType = action.GetType().GetCustomAttribute<ATVisualActionTypeAttribute>(true)?.ActionType;
            if (actionType == ATVisualActionTypes.Delete || actionType == ATVisualActionTypes.AdministratorDelete)
            {
                try
                {
                    entry = PrepareLog(action, a_containerID, a_objectID, a_objectType, a_param, null, ATVisualActionPrepareLoggingModes.BeforeExecute);
                    prepared = true;
                }
                catch (Exception)
                {
                }
            }

            IATVisualActionResult result = action.Execute(a_containerID, a_objectID, a_param);
            if (result != null && result.Result == ATVisualServices.EnActionResult.OK)
            {
                // the log does not undo or hide a done action (the module runs actions without a container, e.g. the background deletes)
                try
                {
                    WriteLog(prepared ? entry : PrepareLog(action, a_containerID, a_objectID, a_objectType, a_param, result, ATVisualActionPrepareLoggingModes.AfterExecute));
                }
                catch (Exception)
                {
                }
            }

            return result;
        }

        public virtual IATVisualActionInfoCollection GetActionInfos(string a_objectID, string a_objectType, object a_objectInfo)
        {
            var infos = new ATVisualActionInfoCollection();
            foreach (ATVisualAction action in m_actions)
            {
                ATVisualActionInfo info = action.GetActionInfo(a_objectID, a_objectType, a_objectInfo);
                if (info != null)
                {
                    infos.Add(info);
                }
            }

            return infos;
        }

        private ATVisualAction FindAction(string a_actionID)
        {
            ATVisualAction action = GetAction(a_actionID);
            if (action == null)
            {
                throw new ArgumentException(string.Format("Unknown action '{0}' in '{1}'.", a_actionID, Name));
            }

            return action;
        }

        private void CheckAuthorization(ATVisualAction a_action, bool a_isReadOnly)
        {
            var type = a_action.GetType().GetCustomAttribute<ATVisualActionTypeAttribute>(true);
            ATVisualActionAuthorizationLevels level = type == null ? ATVisualActionAuthorizationLevels.Inherited : type.ActionAuthorizationLevel;
            if (level == ATVisualActionAuthorizationLevels.None || level == ATVisualActionAuthorizationLevels.ReadLevel && a_isReadOnly)
            {
                return;
            }

            ATClientIdentity identity = ATAuthenticationServices.ClientIdentity;
            bool allowed = m_authorization == null || m_authorization(identity.UserGuid, ModuleId, a_isReadOnly);
            if (!allowed || (level == ATVisualActionAuthorizationLevels.Admin && User.ATAdministratorManager.Instance.AdminFind(identity.UserGuid) == null))
            {
                throw new ATSecurityException(string.Format("'{0}' may not run '{1}'.", identity.Fullname, a_action.ActionID));
            }
        }

        /// <summary>The administrator log entry of the action; null when the action is not logged. The logging attributes switch
        /// logging off; the LoggingEnabled event decides among the actions that log.</summary>
        private EfAdminLogEntry PrepareLog(ATVisualAction a_action, string a_containerID, string a_objectID, string a_objectType, IATVisualParamObject a_param, IATVisualActionResult a_result, ATVisualActionPrepareLoggingModes a_mode)
        {
            var managerLogging = GetType().GetCustomAttribute<ATVisualActionLoggingAttribute>(true);
            var actionLogging = a_action.GetType().GetCustomAttribute<ATVisualActionLoggingAttribute>(true);
            if (managerLogging != null && !managerLogging.LoggingEnabled || actionLogging != null && !actionLogging.LoggingEnabled)
            {
                return null;
            }

            bool enabled = true;
            LoggingEnabled?.Invoke(ModuleId, Name, a_action.ActionID, a_param, ref enabled);
            if (!enabled)
            {
                return null;
            }

            var type = a_action.GetType().GetCustomAttribute<ATVisualActionTypeAttribute>(true);
            string changedObject = a_objectID;
            string changedObjectContainer = a_containerID;
            string description = a_action.DisplayName;
            bool hasChanged = true;
            bool roleSuperadmin = false;
            PrepareLogging?.Invoke(ModuleId, Name, a_containerID, a_objectID, a_objectType, a_action.ActionID, type != null && type.IsContainerAction,
                a_mode, a_param, a_result, ref changedObject, ref changedObjectContainer, ref description, ref hasChanged, ref roleSuperadmin);
            if (!hasChanged)
            {
                return null;
            }

            // where the handler has no text of its own, the server keeps its own
            changedObject = changedObject ?? a_objectID;
            description = description ?? a_action.DisplayName;

            return new EfAdminLogEntry
            {
                Id = Guid.NewGuid(),
                Admin = ATAuthenticationServices.ClientIdentity.Fullname,
                ChangedObject = changedObject,
                ChangedObjectContainer = changedObjectContainer,
                Description = description,
                RoleSuperadmin = roleSuperadmin,
            };
        }

        private static void WriteLog(EfAdminLogEntry a_entry)
        {
            if (a_entry == null)
            {
                return;
            }

            using (EfDbContext context = EfDbContext.Create(Data.ATDataServices.GetDBConnection(Data.ATDataServices.DB_CONNECTION_NAME_MAIN), true))
            {
                a_entry.Created = DateTime.Now;
                context.DsAdminLogEntries.Add(a_entry);
                context.SaveChanges();
            }
        }
    }
}
