using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Visualization.Config.User
{
    /// <summary>
    /// Parameters for moving one or more users
    /// </summary>
    [Serializable]
    public class CFGUserMove : ATVisualParamObject
    {
        /// <summary>
        /// The target (branch or config group); the empty GUID as long as none is chosen
        /// </summary>
        public string DestinationId { get; set; } = ATGuid.EmptyGuid().ToString();

        /// <summary>
        /// The target's path, set after moving
        /// </summary>
        public string DestinationPath { get; set; }

        /// <summary>
        /// The users to move
        /// </summary>
        public List<CFGBaseDirectoryObject> Users { get; set; } = new List<CFGBaseDirectoryObject>();
    }
}
