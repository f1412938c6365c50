/*
 * Holds one shared action manager for config groups, built once in the static constructor. It
 * checks permissions by forwarding to the administrator's IsAdmin and registers the delete and
 * properties actions. The multi-delete action dispatches its per-group deletes through Instance.
 */
using System;

using CALBEREL.Atlas;
using CALBEREL.Atlas.Visualization;

namespace CALBEREL.Atlas.Visualization.Config.ConfigGroup
{
    using Config = CALBEREL.Atlas.Config;
    internal sealed class ActionManagerConfigGroup : ATVisualActionManager
    {
        private static readonly ActionManagerConfigGroup instance;

        static ActionManagerConfigGroup()
        {
            instance = new ActionManagerConfigGroup();
        }

        /// <summary>
        /// The lambda passes GUID, permission and custom-role count through unchanged to
        /// Config.Base.Administrator.IsAdmin.
        /// </summary>
        private ActionManagerConfigGroup() : base((guid, permission, countCustomRoles) => Config.Base.Administrator.IsAdmin(guid, permission, countCustomRoles))
        {
            CollectClientActions();
        }

        public static ActionManagerConfigGroup Instance
        {
            get { return instance; }
        }

        public static string ObjectName
        {
            get { return "ActionManager.ConfigGroup"; }
        }

        public override string ModuleId
        {
            get { return "ConfigModule"; }
        }

        public override String Name
        {
            get { return ObjectName; }
        }

        private void CollectClientActions()
        {
            // Clearing first keeps the list at exactly these two actions, even if it is filled
            // again.
            RemoveAllActions();
            AddNewAction(new ActionConfigGroupDelete());
            AddNewAction(new ActionConfigGroupProperties());
        }
    }
}
