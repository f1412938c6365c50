// Stand-in for the Atlas server: by which of a user's credentials the user manager hashes the
// password; the user name's login password is the one the stand-in knows (hash type 0, MD5).
namespace CALBEREL.Atlas.User
{
    public enum UserIdType
    {
        /// <summary>The login password of the user name.</summary>
        Username = 0,
    }
}
