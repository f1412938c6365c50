using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Visualization.Config
{
    /// <summary>
    /// Die Benutzer, die wegen zu schwacher Kennwörter gesperrt werden sollen
    /// </summary>
    [Serializable]
    public class CFGPasswordComplexityLockUserList : ATVisualParamObject
    {
        /// <summary>
        /// Die GUIDs der zu sperrenden Benutzer
        /// </summary>
        public List<string> UserGuids { get; set; } = new List<string>();
    }
}
