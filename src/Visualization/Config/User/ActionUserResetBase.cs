/*
 * Resets selected user data (contact lists, password, relationships, voicemail PIN, client and
 * presence settings) for a set of users in the background, and describes which of those options
 * are enabled. ExecuteAction works in two stages. Under the RunningAsyncOperations lock, it keeps
 * for each requested reset only the users not already marked as running it, and marks them. It
 * then starts a background task that logs a begin entry, runs three groups of resets in parallel,
 * and logs a finish entry. Each manager's callback clears the marks of the users it reports done.
 * SetParameterInfos labels the seven options and disables those whose feature or function is
 * absent.
 */
using System.Collections.Generic;
using System.Linq;

using CALBEREL.Atlas.ClientConfig;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Config.Base;
using static CALBEREL.Atlas.Config.LogConfig;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;

namespace CALBEREL.Atlas.Visualization.Config.User
{           
    using Administrator = CALBEREL.Atlas.Config.Base.Administrator;
    /// <summary>
    /// Abstract and stateless: it offers two protected helpers to derived actions, one that runs
    /// the chosen resets and one that describes the reset options.
    /// </summary>
    internal abstract class ActionUserResetBase :
        ATVisualAction
    {
        #region ctors
        internal ActionUserResetBase()
        {

        }
        #endregion // ctors

        #region Protected Interface
        /// <summary>
        /// Returns true when at least one user/reset pair was scheduled. It returns false when
        /// nothing was left to do: all seven flags are off, the user list is empty, or every
        /// selected user already has each chosen reset running. A true result only means work was
        /// started; the resets happen later on a background task.
        /// </summary>
        protected bool ExecuteAction(string actionID, CFGUserReset cfgUserReset)
        {
            // Each array starts empty, so a reset whose flag is off, or whose users are all busy,
            // registers nothing and is skipped by its Length check later.
            ATGuid[] guidsContactList_Reload = new ATGuid[] { };
            ATGuid[] guidsContactList_Repair = new ATGuid[] { };
            ATGuid[] guidsSecurity_Password = new ATGuid[] { };
            ATGuid[] guidsSecurity_Relationships = new ATGuid[] { };
            ATGuid[] guidsSecurity_VoicemailPin = new ATGuid[] { };
            ATGuid[] guidsSettings_ConnectClient = new ATGuid[] { };
            ATGuid[] guidsSettings_Presence = new ATGuid[] { };

            // Filtering and registering happen inside one lock, so two calls of this method cannot
            // both see a user as free and both start the same reset. The second caller already
            // sees the marks the first one added.
            lock (RunningAsyncOperations.SyncRoot)
            {
                // This query is lazy: each ToArray below enumerates cfgUserReset.Users again and
                // builds a fresh GUID for each user.
                var guidsUsers_General = cfgUserReset.Users.Select(u => new ATGuid(u.ObjectGuid));

                // Filter: user object action was not performed yet
                if (cfgUserReset.ContactList_Reload)
                {
                    // Example: with users A, B and C and a reload already running for B, this
                    // yields [A, C], so only A and C are marked and reloaded.
                    guidsContactList_Reload = guidsUsers_General.Where(g => !RunningAsyncOperations.Contains(g, RunningAsyncOperationTypes.ContactList_Reload)).ToArray();
                }
                if (cfgUserReset.ContactList_Repair)
                {
                    guidsContactList_Repair = guidsUsers_General.Where(g => !RunningAsyncOperations.Contains(g, RunningAsyncOperationTypes.ContactList_Repair)).ToArray();
                }
                if (cfgUserReset.Security_Password)
                {
                    guidsSecurity_Password = guidsUsers_General.Where(g => !RunningAsyncOperations.Contains(g, RunningAsyncOperationTypes.Security_Password)).ToArray();
                }
                if (cfgUserReset.Security_Relationships)
                {
                    guidsSecurity_Relationships = guidsUsers_General.Where(g => !RunningAsyncOperations.Contains(g, RunningAsyncOperationTypes.Security_Relationships)).ToArray();
                }
                if (cfgUserReset.Security_VoicemailPin)
                {
                    guidsSecurity_VoicemailPin = guidsUsers_General.Where(g => !RunningAsyncOperations.Contains(g, RunningAsyncOperationTypes.Security_VoicemailPin)).ToArray();
                }
                if (cfgUserReset.Settings_ConnectClient)
                {
                    guidsSettings_ConnectClient = guidsUsers_General.Where(g => !RunningAsyncOperations.Contains(g, RunningAsyncOperationTypes.Settings_ConnectClient)).ToArray();
                }
                if (cfgUserReset.Settings_Presence)
                {
                    guidsSettings_Presence = guidsUsers_General.Where(g => !RunningAsyncOperations.Contains(g, RunningAsyncOperationTypes.Settings_Presence)).ToArray();
                }

                // Add users to async ops: added here with lock directly after filter, NOT lazy as inside tasks below!
                RunningAsyncOperations.Add(guidsContactList_Reload, guidsContactList_Reload.Select(g => RunningAsyncOperationTypes.ContactList_Reload).ToArray());
                // Each Add receives the GUIDs plus a parallel array holding one operation type
                // repeated. That array is built from the same GUID array, so the two always have
                // the same length.
                RunningAsyncOperations.Add(guidsContactList_Repair, guidsContactList_Repair.Select(g => RunningAsyncOperationTypes.ContactList_Repair).ToArray());
                RunningAsyncOperations.Add(guidsSecurity_Password, guidsSecurity_Password.Select(g => RunningAsyncOperationTypes.Security_Password).ToArray());
                RunningAsyncOperations.Add(guidsSecurity_Relationships, guidsSecurity_Relationships.Select(g => RunningAsyncOperationTypes.Security_Relationships).ToArray());
                RunningAsyncOperations.Add(guidsSecurity_VoicemailPin, guidsSecurity_VoicemailPin.Select(g => RunningAsyncOperationTypes.Security_VoicemailPin).ToArray());
                RunningAsyncOperations.Add(guidsSettings_ConnectClient, guidsSettings_ConnectClient.Select(g => RunningAsyncOperationTypes.Settings_ConnectClient).ToArray());
                RunningAsyncOperations.Add(guidsSettings_Presence, guidsSettings_Presence.Select(g => RunningAsyncOperationTypes.Settings_Presence).ToArray());
            }

            // The background task is started only when some reset remains after filtering;
            // otherwise the method returns false without logging anything.
            if (guidsContactList_Reload.Length != 0 || guidsContactList_Repair.Length != 0 || guidsSecurity_Password.Length != 0 || guidsSecurity_Relationships.Length != 0 ||
                guidsSecurity_VoicemailPin.Length != 0 || guidsSettings_ConnectClient.Length != 0 || guidsSettings_Presence.Length != 0)
            {
                // The outer task is not awaited, so the caller gets its result at once while the
                // resets run in the background.
                System.Threading.Tasks.Task.Run(() =>
                    {
                        // The caller's name and superadmin flag are read once and reused for both
                        // the begin and the finish log entries.
                        string _currentUserFullname = ATAuthenticationServices.ClientIdentity.Fullname;
                        bool _currentUserIsSuperAdmin = Administrator.HasRoleSuperadmin;

                        ATVisualActionLogging.Log(actionID, _currentUserFullname, ResX.Ids_ActionUserResetBase_Begin, ResX.Ids_OrgRootContainerDisplayText, null, _currentUserIsSuperAdmin);

                        // joinable tasks
                        var tJoinableTask1 = System.Threading.Tasks.Task.Run(() =>
                            {
                                // Password, voicemail PIN and relationship resets run one after
                                // another inside this task, while the other two groups run in
                                // parallel with it. The empty catch swallows any exception, so a
                                // failure ends only this task's remaining steps and WaitAll still
                                // returns.
                                try
                                {
                                    if (guidsSecurity_Password.Length != 0)
                                    {
                                        var userManager = CALBEREL.Atlas.Config.Base.User.UserManager;
                                        // If the manager is not available, this reset is skipped
                                        // and the other steps of the group still run.
                                        if (userManager != null)
                                        {
                                            // The callback receives the users the manager reports
                                            // as done and clears each one's Security_Password
                                            // mark, so a later call can select them again.
                                            userManager.UserResetPassword(guidsSecurity_Password.ToList(), delegate(IEnumerable<ATGuid> guidsSecurity_Password_Done)
                                            {
                                                foreach (var guid in guidsSecurity_Password_Done)
                                                {
                                                    RunningAsyncOperations.Remove(guid, RunningAsyncOperationTypes.Security_Password);
                                                }
                                            });
                                        }
                                    }

                                    if (guidsSecurity_VoicemailPin.Length != 0)
                                    {
                                        var umsUserManager = UM.UMSUserManager;
                                        if (umsUserManager != null)
                                        {
                                            umsUserManager.DeleteVoiceMailPIN(guidsSecurity_VoicemailPin.ToList(), delegate(IEnumerable<ATGuid> guidsSecurity_VoicemailPin_Done)
                                            {
                                                foreach (var guid in guidsSecurity_VoicemailPin_Done)
                                                {
                                                    RunningAsyncOperations.Remove(guid, RunningAsyncOperationTypes.Security_VoicemailPin);
                                                }
                                            });
                                        }
                                    }

                                    if (guidsSecurity_Relationships.Length != 0)
                                    {
                                        var relationshipManager = CALBEREL.Atlas.Config.Base.User.UserRelationshipManager;
                                        if (relationshipManager != null)
                                        {
                                            relationshipManager.RelationshipUserResetToDefault(guidsSecurity_Relationships.ToList(), delegate(IEnumerable<ATGuid> guidsSecurity_Relationships_Done)
                                            {
                                                foreach (var guid in guidsSecurity_Relationships_Done)
                                                {
                                                    RunningAsyncOperations.Remove(guid, RunningAsyncOperationTypes.Security_Relationships);
                                                }
                                            });
                                        }
                                    }
                                }
                                catch { }
                            }); 

                        // joinable tasks
                        var tJoinableTask2 = System.Threading.Tasks.Task.Run(() =>
                            {
                                // Client configuration and presence resets form the second group,
                                // run in order; as in the first group, the empty catch keeps an
                                // exception from reaching WaitAll.
                                try
                                {
                                    if (guidsSettings_ConnectClient.Length != 0)
                                    {
                                        var clientConfigManager = CALBEREL.Atlas.Config.Base.ClientConfig.ATCCSrvManager;
                                        if (clientConfigManager != null)
                                        {
                                            clientConfigManager.ResetUserClientConfigToDefault(guidsSettings_ConnectClient.ToList(), delegate (IEnumerable<ATGuid> guidsSettings_ConnectClient_Done)
                                            {
                                                foreach (var guid in guidsSettings_ConnectClient_Done)
                                                {
                                                    RunningAsyncOperations.Remove(guid, RunningAsyncOperationTypes.Settings_ConnectClient);
                                                }
                                            });
                                        }
                                    }

                                    if (guidsSettings_Presence.Length != 0)
                                    {
                                        var presenceConfigManager = CALBEREL.Atlas.Config.Base.Presence.AUPConfigManager;
                                        if (presenceConfigManager != null)
                                        {
                                            presenceConfigManager.ResetUserPresenceConfigToDefault(guidsSettings_Presence.ToList(), delegate (IEnumerable<ATGuid> guidsSettings_Presence_Done)
                                            {
                                                foreach (var guid in guidsSettings_Presence_Done)
                                                {
                                                    RunningAsyncOperations.Remove(guid, RunningAsyncOperationTypes.Settings_Presence);
                                                }
                                            });
                                        }
                                    }
                                }
                                catch { }
                            });

                        // joinable tasks
                        var tJoinableTask3 = System.Threading.Tasks.Task.Run(() =>
                        {
                            // The contact-list group makes up to two RepairUserContactList calls
                            // on the same manager, one for each flag, reload first.
                            try
                            {
                                if (guidsContactList_Reload.Length != 0)
                                {
                                    var contactListUserManager = CALBEREL.Atlas.Config.Base.ContactList.CLUserManager;
                                    if (contactListUserManager != null)
                                    {
                                        // Reload passes true, false and Repair passes false, true;
                                        // otherwise the two calls differ only in the users passed
                                        // and in the type of mark their callback clears.
                                        contactListUserManager.RepairUserContactList(guidsContactList_Reload.ToList(), true, false, delegate (IEnumerable<ATGuid> guidsContactList_Reload_Done)
                                        {
                                            foreach (var guid in guidsContactList_Reload_Done)
                                            {
                                                RunningAsyncOperations.Remove(guid, RunningAsyncOperationTypes.ContactList_Reload);
                                            }                                            
                                        });
                                    }
                                }

                                if (guidsContactList_Repair.Length != 0)
                                {
                                    var contactListUserManager = CALBEREL.Atlas.Config.Base.ContactList.CLUserManager;
                                    if (contactListUserManager != null)
                                    {
                                        contactListUserManager.RepairUserContactList(guidsContactList_Repair.ToList(), false, true, delegate (IEnumerable<ATGuid> guidsContactList_Repair_Done)
                                        {
                                            foreach (var guid in guidsContactList_Repair_Done)
                                            {
                                                RunningAsyncOperations.Remove(guid, RunningAsyncOperationTypes.ContactList_Repair);
                                            }
                                        });
                                    }
                                }
                            }
                            catch { }
                        });

                        // Blocks the outer task until all three groups have returned from their
                        // manager calls, so the finish entry comes after every reset call has been
                        // issued.
                        System.Threading.Tasks.Task.WaitAll(tJoinableTask1, tJoinableTask2, tJoinableTask3);

                        ATVisualActionLogging.Log(actionID, _currentUserFullname, ResX.Ids_ActionUserResetBase_Finish, ResX.Ids_OrgRootContainerDisplayText, null, _currentUserIsSuperAdmin);
                    }
                );

                // True is returned right after the task is started, before any reset has run.
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Registers each of the seven options with its label; the names match the CFGUserReset
        /// flags that ExecuteAction reads. The first four options get no VisualInfo, and only the
        /// last three are conditionally disabled.
        /// </summary>
        protected void SetParameterInfos(CFGUserReset cfgUserReset, ATConfigGroup configGroup)
        {
            // Challenge-Question-App must be installed
            var _hasClient = configGroup != null && configGroup.Functions.Contains("Client");
            // A null configGroup makes all three function checks false, which disables the client,
            // presence and voicemail PIN options.
            var _hasPresence = configGroup != null && configGroup.Functions.Contains("Presence");
            var _hasChallengeQuestionApp = ATInstallation.HasFeature(ATInstallationFeatures.ChallengeQuestionApp);
            var _hasVoicemail = configGroup != null && configGroup.Functions.Contains("Voicemail");

            cfgUserReset.SetParameterInfo(new ATVisualParameterInfo("ContactList_Reload", ResX.Ids_ActionUserResetBase_ContactList_Reload, true, string.Empty));
            cfgUserReset.SetParameterInfo(new ATVisualParameterInfo("ContactList_Repair", ResX.Ids_ActionUserResetBase_ContactList_Repair, true, string.Empty));
            cfgUserReset.SetParameterInfo(new ATVisualParameterInfo("Security_Password", ResX.Ids_ActionUserResetBase_Security_Password, true, string.Empty));
            cfgUserReset.SetParameterInfo(new ATVisualParameterInfo("Security_Relationships", ResX.Ids_ActionUserResetBase_Security_Relationships, true, string.Empty));
            // The voicemail PIN option needs both the installation feature and the group's
            // "Voicemail" function. For example, a group with Voicemail on an installation without
            // the feature still shows the option disabled.
            cfgUserReset.SetParameterInfo(new ATVisualParameterInfo("Security_VoicemailPin", ResX.Ids_ActionUserResetBase_Security_VoicemailPin, true, string.Empty)
                { VisualInfo = _hasChallengeQuestionApp && _hasVoicemail ? ATVisualServices.EnVisualInfo.Normal : ATVisualServices.EnVisualInfo.Disabled });
            cfgUserReset.SetParameterInfo(new ATVisualParameterInfo("Settings_ConnectClient", ResX.Ids_ActionUserResetBase_Settings_ConnectClient, true, string.Empty)
                { VisualInfo = _hasClient ? ATVisualServices.EnVisualInfo.Normal : ATVisualServices.EnVisualInfo.Disabled });
            cfgUserReset.SetParameterInfo(new ATVisualParameterInfo("Settings_Presence", ResX.Ids_ActionUserResetBase_Settings_Presence, true, string.Empty)
                { VisualInfo = _hasPresence ? ATVisualServices.EnVisualInfo.Normal : ATVisualServices.EnVisualInfo.Disabled });
        }
        #endregion // Protected Interface
    }
}
