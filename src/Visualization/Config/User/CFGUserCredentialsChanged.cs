using System;

namespace CALBEREL.Atlas.Visualization.Config.User
{
    /// <summary>
    /// Parameters of the check whether a user's login name or password has changed
    /// </summary>
    [Serializable]
    public class CFGUserCredentialsChanged : ATVisualParamObject
    {
        /// <summary>
        /// The GUID of the user or "TSPSystemAccess"
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// The login name to compare with the user's current one. A difference here alone sets
        /// Changed, even when Password holds the placeholder.
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// The password; the placeholder "***************" if it is not to be checked
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Result: login name or password differ
        /// </summary>
        public bool Changed { get; set; }
    }
}
