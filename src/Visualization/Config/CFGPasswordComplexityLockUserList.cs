using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Visualization.Config
{
    /// <summary>
    /// The users to be locked because of too weak passwords
    /// </summary>
    [Serializable]
    public class CFGPasswordComplexityLockUserList : ATVisualParamObject
    {
        /// <summary>
        /// The GUIDs of the users to lock
        /// </summary>
        public List<string> UserGuids { get; set; } = new List<string>();
    }
}
