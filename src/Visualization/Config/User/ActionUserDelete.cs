/*
 * Deletes a user and tells each dependent module to drop its data first: virtual lines, journal,
 * call center, contact list, message store, presence, statistics and UM. Execute first checks
 * AllowDelete on the full user record. It then runs CleanUpUser twice. The first pass covers every
 * module and logs failures; the second pass repeats only the UM notification and stays silent on
 * failure. Only after that is the user record deleted. Every failure becomes an error result
 * instead of an exception, which lets ActionUserNew call Execute to roll back a half-created user.
 */
using System;

using CALBEREL.Atlas;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Stats;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.Visualization.Config.User
{
    /// <summary>
    /// Registered as the Delete action and open only at admin authorization level.
    /// </summary>
    [ATVisualActionType(ActionType = ATVisualActionTypes.Delete, ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.Admin)]
    internal class ActionUserDelete : ActionBase
    {
        public ActionUserDelete()
            : base()
        {
        }

        public override string ActionID
        {
            get { return "User.ActionDelete"; }
        }

        public override string DisplayName
        {
            get { return CALBEREL.Atlas.Config.Base.ResX.Ids_MenuActionUserDelete; }
        }

        /// <summary>
        /// Execute needs no parameter form; it reads only an optional boolean from a_param.
        /// </summary>
        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Each module step has its own try/catch, so one failing module is logged and the
        /// remaining ones still run. A manager that resolves to null means its module is skipped.
        /// When a_firstRun is false, only the UM step at the end runs.
        /// </summary>
        private void CleanUpUser(ATGuid a_guid, bool a_firstRun)
        {
            if (a_firstRun)
            {
                try
                {
                    CALBEREL.Atlas.Visualization.Config.Telephony.ICFGActionManagerVirtualLine virtualLineActionmanager = null;
                    // Looked up through the loader by module id and name; if nothing is found or
                    // the object lacks that interface, the as-cast gives null and the step is
                    // skipped.
                    if ((virtualLineActionmanager = ATLoaderServices.GetObject("ConfigModule", "ActionManager.TelConfig.ActionManagerVirtualLine") as CALBEREL.Atlas.Visualization.Config.Telephony.ICFGActionManagerVirtualLine) != null)
                    {
                        virtualLineActionmanager.RemoveLines(a_guid);
                    }
                }
                catch (Exception e)
                {
                    CALBEREL.Atlas.Config.LogConfig.Generic.LOG_ERROR(string.Format("Fehler beim Löschen der Leitungen des Benutzers \"{0}\": ", a_guid), e);
                }
            }

            if (a_firstRun)
            {
                try
                {
                    CALBEREL.Atlas.Journal.IJournalManager jrnManager = null;
                    if ((jrnManager = CALBEREL.Atlas.Config.Base.Journal.JRNManager) != null)
                    {
                        // The journal manager takes the raw Guid inside the ATGuid, while the
                        // other modules take the ATGuid itself.
                        jrnManager.RemoveAllJournalEntriesOfUser(a_guid.Guid);
                    }
                }
                catch (Exception e)
                {
                    CALBEREL.Atlas.Config.LogConfig.Generic.LOG_ERROR(string.Format("Fehler beim Löschen des Journals des Benutzers \"{0}\": ", a_guid), e);
                }
            }

            if (a_firstRun)
            {
                try
                {
                    CALBEREL.Atlas.TeamDesk.ICCConfigurationManager ccConfigManager = null;
                    if ((ccConfigManager = CALBEREL.Atlas.Config.Base.CallCenter.CCConfigurationManager) != null)
                    {
                        ccConfigManager.OnUserRemoved(a_guid.Guid);
                    }
                }
                catch (Exception e)
                {
                    CALBEREL.Atlas.Config.LogConfig.Generic.LOG_ERROR(string.Format("Fehler bei der Benachrichtigung des Call-Center-Moduls beim Löschen des Benutzers \"{0}\": ", a_guid), e);
                }
            }

            if (a_firstRun)
            {
                try
                {
                    CALBEREL.Atlas.ContactList.IATCLUserManager clManager = null;
                    if ((clManager = CALBEREL.Atlas.Config.Base.ContactList.CLUserManager) != null)
                    {
                        clManager.UserRemoved(a_guid);
                    }
                }
                catch (Exception e)
                {
                    CALBEREL.Atlas.Config.LogConfig.Generic.LOG_ERROR(string.Format("Fehler bei der Benachrichtigung des Kontaktlisten-Moduls beim Löschen des Benutzers \"{0}\": ", a_guid), e);
                }
            }

            if (a_firstRun)
            {
                try
                {
                    CALBEREL.Atlas.MessageStore.IMessageStoreServices messageStoreManager = null;
                    if ((messageStoreManager = CALBEREL.Atlas.Config.Base.MessageStore.MessageStoreServices) != null)
                    {
                        messageStoreManager.DeleteMessageStoreUser(a_guid);
                    }
                }
                catch (Exception e)
                {
                    CALBEREL.Atlas.Config.LogConfig.Generic.LOG_ERROR(string.Format("Fehler beim Löschen der E-Mail-Ressourcen des Benutzers \"{0}\": ", a_guid), e);
                }
            }

            if (a_firstRun)
            {
                try
                {
                    CALBEREL.Atlas.UserPresence.IAUPConfigManager presenceConfigManager = null;
                    if ((presenceConfigManager = CALBEREL.Atlas.Config.Base.Presence.AUPConfigManager) != null)
                    {
                        presenceConfigManager.UserRemoved(a_guid);
                    }
                }
                catch (Exception e)
                {
                    CALBEREL.Atlas.Config.LogConfig.Generic.LOG_ERROR(string.Format("Fehler bei der Benachrichtigung des Präsenzmanagement-Moduls beim Löschen des Benutzers \"{0}\": ", a_guid), e);
                }
            }

            if (a_firstRun)
            {
                try
                {
                    CALBEREL.Atlas.Stats.IPersonManager personManager = null;
                    if ((personManager = CALBEREL.Atlas.Config.Base.Stats.PersonManager) != null)
                    {
                        personManager.Delete(a_guid);
                    }
                }
                catch (Exception e)
                {
                    CALBEREL.Atlas.Config.LogConfig.Generic.LOG_ERROR(string.Format("Fehler bei der Benachrichtigung des Statistik-Moduls beim Löschen des Benutzers \"{0}\": ", a_guid), e);
                }
            }

            // No a_firstRun guard here, so the UM manager is notified on both passes; on the
            // second pass its exceptions are swallowed without a log entry.
            try
            {
                CALBEREL.Atlas.UMS.IUMSUserManager umsUserManager = null;
                if ((umsUserManager = CALBEREL.Atlas.Config.Base.UM.UMSUserManager) != null)
                {
                    umsUserManager.UserRemoved(a_guid);
                }
            }
            catch (Exception e)
            {
                if (a_firstRun)
                {
                    CALBEREL.Atlas.Config.LogConfig.Generic.LOG_ERROR(string.Format("Fehler bei der Benachrichtigung des UM-Moduls beim Löschen des Benutzers \"{0}\": ", a_guid), e);
                }
            }
        }

        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            try
            {
                // An object id that does not parse throws, and the exception lands in the generic
                // catch as an error result.
                ATGuid guid = ATGuid.Parse(a_objectID);
                IATUserManager userManager = CALBEREL.Atlas.Config.Base.User.UserManager;
                // Loads the record with all include flags, but only AllowDelete is read from it.
                ATUserSerial userSerialObject = userManager.UserGet(guid, ATUserIncludeFlag.All, false, ATUserIncludeFlag.None);
                if (!userSerialObject.AllowDelete)
                {
                    // Throws an exception with no custom message, so the error result shows the
                    // delete-error prefix followed by the default exception text.
                    throw new Exception();
                }

                // Module data is removed before the user record. CleanUpUser catches everything
                // inside each step, so these calls are expected to return and UserDelete is then
                // reached.
                CleanUpUser(guid, true);
                CleanUpUser(guid, false);

                // Passes true only when a_param is an ATVisualParamBoolean whose Value is true. A
                // null param (as sent by ActionUserNew's rollback) or any other type passes false.
                userManager.UserDelete(guid, a_param != null && a_param is ATVisualParamBoolean && ((ATVisualParamBoolean)a_param).Value);

                return new ATVisualActionResultOk();
            }
            catch (ATSecurityException e)
            {
                // Security exceptions supply their text through GetExceptionMessage; every other
                // exception uses Message.
                return new ATVisualActionResultError(new ATVisualParamObjectError(CALBEREL.Atlas.Config.Base.ResX.Ids_ErrUserDeleteException + e.GetExceptionMessage()));
            }
            catch (Exception e)
            {
                return new ATVisualActionResultError(new ATVisualParamObjectError(CALBEREL.Atlas.Config.Base.ResX.Ids_ErrUserDeleteException + e.Message));
            }
        }

        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            ATVisualActionInfo info = BuildVisualActionInfo(a_objectType, "User.ObjectType");
            // The delete runs through a client-side script, and the %ActionID% token is left in
            // the string as written.
            info.AddProperty("ClientScript", "configGroupAddOnGuiController.DeleteUsers(\"%ActionID%\")");
            info.AddProperty("DisplayStyle", ATVisualServices.EnDisplayStyle.ListAndTree);
            return info;
        }
    }
}
