using System;

namespace CALBEREL.Atlas.Visualization.Config.User
{
    /// <summary>
    /// Parameters for reading a user's password
    /// </summary>
    [Serializable]
    public class CFGUserGetPassword : ATVisualParamObject
    {
        /// <summary>
        /// The user: "ClientIdentity" (the logged-in one) or "TSPSystemAccess"
        /// </summary>
        public string User { get; set; }

        /// <summary>
        /// The password read for User; PasswordHash carries its hash as Base64 beside it.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// The hash of the password (Base64)
        /// </summary>
        public string PasswordHash { get; set; }
    }
}
