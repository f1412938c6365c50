/*
 * Holds the single shared list of user actions that the configuration module offers. The static
 * Instance is built once through the private constructor. That constructor hands the admin check
 * to the base class, clears any registered actions, and then registers seventeen action objects in
 * a fixed sequence. CreateUserSerialObject turns a CFGUser into the serial form the user manager
 * works with, through the same factory call that ActionUserNew uses when it creates a user.
 */
using CALBEREL.Atlas;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config.Telephony;

using CALBEREL.Atlas.MessageStore;
using CALBEREL.Atlas.UMS;
using CALBEREL.Atlas.Stats;
using CALBEREL.Atlas.UserPresence;

namespace CALBEREL.Atlas.Visualization.Config.User
{
    internal sealed class ActionManagerUser : ATVisualActionManager, ICFGActionManagerUser
    {
        /// <summary>
        /// Sole instance; the constructor is private, so no other ActionManagerUser can exist.
        /// </summary>
        public static readonly ActionManagerUser Instance = new ActionManagerUser();

        public static string ObjectName
        {
            get { return "ActionManager.User"; }
        }

        /// <summary>
        /// The base class receives the admin check from Administrator.IsAdmin; what it does with it
        /// is decided there.
        /// </summary>
        private ActionManagerUser() : base(CALBEREL.Atlas.Config.Base.Administrator.IsAdmin)
        {
            CollectClientActions();
        }

        /// <summary>
        /// Always uses the configured UserManager, so callers pass only the ids and the visual user
        /// object.
        /// </summary>
        public ATUserSerial CreateUserSerialObject(string a_actionID, string a_containerID, string a_objectID, CFGUser a_visObj)
        {
            return CALBEREL.Atlas.Visualization.Config.FactoryUser.CreateSerialObject_User(a_actionID, a_containerID, a_objectID, CALBEREL.Atlas.Config.Base.User.UserManager, a_visObj);
        }

        private void CollectClientActions()
        {
            // Clears the list first, so a repeated call cannot register an action twice.
            RemoveAllActions();

            AddNewAction(new ActionUserProperties());
            AddNewAction(new ActionUserDelete());
            AddNewAction(new ActionUserMove());
            AddNewAction(new CALBEREL.Atlas.Visualization.Config.Telephony.ActionUserFMCConfiguration());
            AddNewAction(new ActionUserAdvancedGroup());
            AddNewAction(new ActionUserReset());
            AddNewAction(new ActionUserLockAccount());
            AddNewAction(new ActionUserUnlockAccount());
            AddNewAction(new CALBEREL.Atlas.Visualization.Config.Telephony.ActionUserMobileControlConfiguration());
            AddNewAction(new ActionUserVoicemailPinChange());
            AddNewAction(new ActionUserTestVoicemail());
            AddNewAction(new ActionUserCredentialsChanged());
            AddNewAction(new ActionUserGetPassword());
            AddNewAction(new ActionUserGetPhoto());
            AddNewAction(new ActionUserSetPhoto());
            AddNewAction(new ActionUserPasswordReset());
            AddNewAction(new ActionUserVoicemailPinReset());
        }

        /// <summary>
        /// Returns ObjectName, so the static name and the instance name cannot drift apart.
        /// </summary>
        public override string Name
        {
            get { return ObjectName; }
        }

        public override string ModuleId
        {
            get { return "ConfigModule"; }
        }
    }
}
