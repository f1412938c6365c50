using System;

namespace CALBEREL.Atlas.Visualization.Config.User
{
    /// <summary>
    /// The list data of a user, branch or config group in the user/group selection
    /// </summary>
    [Serializable]
    public class CFGUserGroupData
    {
        /// <summary>
        /// The values are fixed here: every setter is private, so a changed entry needs a new
        /// instance.
        /// </summary>
        public CFGUserGroupData(string a_objectType, string a_name, string a_configGroup, string a_department, bool a_accountLocked)
        {
            ObjectType = a_objectType;
            Name = a_name;
            ConfigGroup = a_configGroup;
            Department = a_department;
            AccountLocked = a_accountLocked;
        }

        /// <summary>
        /// Tells a user, a branch and a config group apart in the selection list.
        /// </summary>
        public string ObjectType { get; private set; }

        public string Name { get; private set; }

        /// <summary>
        /// The path of the config group
        /// </summary>
        public string ConfigGroup { get; private set; }

        public string Department { get; private set; }

        public bool AccountLocked { get; private set; }
    }
}
