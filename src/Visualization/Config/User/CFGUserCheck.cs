using System;

namespace CALBEREL.Atlas.Visualization.Config.User
{
    /// <summary>
    /// Parameters of the check before deleting users: the users and the note about it
    /// </summary>
    [Serializable]
    public class CFGUserCheck : ATVisualParamObject
    {
        /// <summary>
        /// The GUIDs of the users
        /// </summary>
        public string[] Ids { get; set; } = new string[0];

        /// <summary>
        /// The note about the deletion; empty if nothing speaks against it
        /// </summary>
        public string Message { get; set; }
    }
}
