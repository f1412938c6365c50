// Stand-in for the Atlas server: a user that someone else changed since it was read.
using System;

namespace CALBEREL.Atlas.User
{
    [Serializable]
    public class ATUserExceptionDirObjectModified : ATUserException
    {
        public ATUserExceptionDirObjectModified(string a_userName)
            : base(string.Format("The user '{0}' was changed in the meantime. Please reload it.", a_userName))
        {
        }
    }
}
