using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Visualization.Config.User
{
    /// <summary>
    /// Parameters for resetting users: which of the users' data are reset
    /// </summary>
    [Serializable]
    public class CFGUserReset : ATVisualParamObject
    {
        #region Benutzer

        /// <summary>
        /// The users to reset. UsersExist is a separate flag and is not computed from this list.
        /// </summary>
        public List<CFGBaseDirectoryObject> Users { get; set; } = new List<CFGBaseDirectoryObject>();

        /// <summary>
        /// There are users that can be reset
        /// </summary>
        public bool UsersExist { get; set; }

        #endregion

        #region Was zurückgesetzt wird

        /// <summary>
        /// Each flag below selects one thing to reset. All start false, so nothing is reset until
        /// one is set.
        /// </summary>
        public bool ContactList_Reload { get; set; }

        public bool ContactList_Repair { get; set; }

        public bool Security_Password { get; set; }

        public bool Security_Relationships { get; set; }

        public bool Security_VoicemailPin { get; set; }

        public bool Settings_ConnectClient { get; set; }

        public bool Settings_Presence { get; set; }

        #endregion
    }
}
